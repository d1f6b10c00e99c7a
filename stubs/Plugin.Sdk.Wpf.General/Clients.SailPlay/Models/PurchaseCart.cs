// Стенд: клиент SailPlay (сервер недоступен) — позиции корзины покупки.
using System.Collections.Generic;

namespace Clients.SailPlay.Models;

/// <summary>Позиции корзины.</summary>
public class PurchaseCart
{
    public List<PurchaseCartPosition> Positions { get; set; } = new();
}
