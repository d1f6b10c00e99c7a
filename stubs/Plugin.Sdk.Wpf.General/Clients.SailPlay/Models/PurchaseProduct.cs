// Стенд: клиент SailPlay (сервер недоступен) — товар позиции.
namespace Clients.SailPlay.Models;

public class PurchaseProduct
{
    public string Sku { get; set; }
}
