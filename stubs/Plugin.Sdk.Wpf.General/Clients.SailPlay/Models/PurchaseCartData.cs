// Стенд: клиент SailPlay (сервер недоступен) — корзина покупки.
namespace Clients.SailPlay.Models;

public class PurchaseCartData
{
    public PurchaseCart Cart { get; set; }
}
