// Стенд: клиент SailPlay (сервер недоступен) — итоги расчёта корзины.
namespace Clients.SailPlay.Models;

/// <summary>Итоги расчёта корзины (1 балл = 1 рубль).</summary>
public class CartData
{
    /// <summary>Сумма позиций (цена × количество).</summary>
    public decimal TotalPrice { get; set; }

    /// <summary>Баллы, списываемые в этом расчёте.</summary>
    public decimal TotalDiscountPoints { get; set; }

    /// <summary>Баллы, которые гость получит.</summary>
    public decimal TotalPoints { get; set; }

    /// <summary>Сколько баллов гость может списать.</summary>
    public decimal TotalDiscountPointsMaxForUser { get; set; }
}
