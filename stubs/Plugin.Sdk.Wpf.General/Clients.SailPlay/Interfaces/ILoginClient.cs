// Стенд: клиент SailPlay (сервер недоступен) — его не вызывает ни один код.
namespace Clients.SailPlay.Interfaces;

/// <summary>Вход в SailPlay (не вызывается).</summary>
public interface ILoginClient
{
}
