// Стенд: клиент SailPlay (сервер недоступен) — баллы гостя.
namespace Clients.SailPlay.Models;

/// <summary>Баллы гостя.</summary>
public class UserPoints
{
    public decimal Confirmed { get; set; }
}
