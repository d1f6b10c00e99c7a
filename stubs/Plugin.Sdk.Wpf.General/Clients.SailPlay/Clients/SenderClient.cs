// Стенд: клиент SailPlay (сервер недоступен) — его не вызывает ни один код.
using Clients.SailPlay.Interfaces;

namespace Clients.SailPlay.Clients;

public class SenderClient : ISenderClient
{
}
