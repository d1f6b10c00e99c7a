// Стенд: клиент SailPlay (сервер недоступен) — его не вызывает ни один код.
using Clients.SailPlay.Interfaces;

namespace Clients.SailPlay.Clients;

/// <summary>Отправка данных в SailPlay (не вызывается).</summary>
public class SenderClient : ISenderClient
{
}
