// Стенд: клиент SailPlay (сервер недоступен) — позиция корзины (покупки и расчёта).
namespace Clients.SailPlay.Models;

public class PurchaseCartPosition
{
    public int Num { get; set; }

    public string ParentPositionNum { get; set; }

    public PurchaseProduct Product { get; set; }

    public decimal Quantity { get; set; }

    public decimal Price { get; set; }

    public string IsModifier { get; set; } = "0";
}
