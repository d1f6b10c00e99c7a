// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Orders;

/// <summary>Скидка, применённая к заказу.</summary>
public interface IAppliedDiscountItem
{
    IDiscountType DiscountType { get; }
    decimal DiscountSum { get; }
}
