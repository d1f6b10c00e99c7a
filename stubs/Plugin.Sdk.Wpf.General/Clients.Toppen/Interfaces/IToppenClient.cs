// Стенд: клиент Toppen (сервер недоступен) — его не вызывает ни один код.
namespace Clients.Toppen.Interfaces;

public interface IToppenClient
{
}
