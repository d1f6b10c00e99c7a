// Стенд: клиент SailPlay (сервер недоступен) — баллы гостя.
namespace Clients.SailPlay.Models;

public class UserPoints
{
    public decimal Confirmed { get; set; }
}
