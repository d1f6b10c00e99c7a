// Стенд: клиент SailPlay (сервер недоступен) — его не вызывает ни один код.
namespace Clients.SailPlay.Interfaces;

public interface ISenderClient
{
}
