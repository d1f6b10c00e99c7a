// Стенд: клиент Toppen (сервер недоступен) — его не вызывает ни один код.
using Clients.Toppen.Interfaces;

namespace Clients.Toppen.Clients;

public class ToppenClient : IToppenClient
{
}
