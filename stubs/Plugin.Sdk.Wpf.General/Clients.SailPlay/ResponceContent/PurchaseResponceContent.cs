// Стенд: клиент SailPlay (сервер недоступен) — ответ с покупкой.
using Clients.SailPlay.Models;

namespace Clients.SailPlay.ResponceContent;

/// <summary>Покупка SailPlay по номеру заказа.</summary>
public class PurchaseResponceContent : BaseResponceContent
{
    public PurchaseCartData Cart { get; set; }
}
