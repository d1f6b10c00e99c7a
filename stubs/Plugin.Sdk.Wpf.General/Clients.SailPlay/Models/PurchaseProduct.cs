// Стенд: клиент SailPlay (сервер недоступен) — товар позиции.
namespace Clients.SailPlay.Models;

/// <summary>Товар позиции корзины.</summary>
public class PurchaseProduct
{
    public string Sku { get; set; }
}
