// Стенд: iikoFront Resto.Front.Api V8.
using Resto.Front.Api.Data.Orders;

namespace Resto.Front.Api.InMemory;

internal sealed class Discount : IDiscountType, IAppliedDiscountItem
{
    public string Name { get; set; }
    public decimal DiscountSum { get; set; }
    public IDiscountType DiscountType => this;
}
