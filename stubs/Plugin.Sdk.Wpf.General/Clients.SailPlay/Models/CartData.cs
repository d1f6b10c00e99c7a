// Стенд: клиент SailPlay (сервер недоступен) — итоги расчёта корзины.
namespace Clients.SailPlay.Models;

public class CartData
{
    public decimal TotalDiscountPoints { get; set; }

    public decimal TotalPoints { get; set; }

    public decimal TotalDiscountPointsMaxForUser { get; set; }
}
