// Стенд: клиент SailPlay (сервер недоступен) — ответ с покупкой.
using Clients.SailPlay.Models;

namespace Clients.SailPlay.ResponceContent;

public class PurchaseResponceContent : BaseResponceContent
{
    public PurchaseCartData Cart { get; set; }
}
