// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Orders;

public interface IAppliedDiscountItem
{
    IDiscountType DiscountType { get; }
    decimal DiscountSum { get; }
}
