// Стенд: клиент SailPlay (сервер недоступен) — его не вызывает ни один код.
namespace Clients.SailPlay.Interfaces;

/// <summary>Отправка данных в SailPlay (не вызывается).</summary>
public interface ISenderClient
{
}
