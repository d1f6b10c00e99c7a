// Стенд: клиент SailPlay (сервер недоступен) — позиция корзины (покупки и расчёта).
namespace Clients.SailPlay.Models;

/// <summary>Позиция корзины SailPlay.</summary>
public class PurchaseCartPosition
{
    public int Num { get; set; }

    /// <summary>Номер родительской позиции; null или "0" — корневая.</summary>
    public string ParentPositionNum { get; set; }

    public PurchaseProduct Product { get; set; }

    public decimal Quantity { get; set; }

    /// <summary>Цена за единицу.</summary>
    public decimal Price { get; set; }

    /// <summary>"1" — модификатор, "0" — блюдо.</summary>
    public string IsModifier { get; set; } = "0";
}
