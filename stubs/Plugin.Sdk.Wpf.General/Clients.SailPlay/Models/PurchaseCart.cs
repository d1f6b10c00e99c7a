// Стенд: клиент SailPlay (сервер недоступен) — позиции корзины покупки.
using System.Collections.Generic;

namespace Clients.SailPlay.Models;

public class PurchaseCart
{
    public List<PurchaseCartPosition> Positions { get; set; } = new();
}
