// Стенд: клиент SailPlay (сервер недоступен) — корзина покупки.
namespace Clients.SailPlay.Models;

/// <summary>Обёртка корзины в ответе о покупке.</summary>
public class PurchaseCartData
{
    public PurchaseCart Cart { get; set; }
}
