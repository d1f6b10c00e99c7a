// Стенд: клиент Toppen (сервер недоступен) — его не вызывает ни один код.
namespace Clients.Toppen.Interfaces;

/// <summary>Клиент Toppen (не вызывается).</summary>
public interface IToppenClient
{
}
