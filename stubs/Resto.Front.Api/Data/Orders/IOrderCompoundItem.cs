// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Orders;

public interface IOrderCompoundItem : IOrderCookingItem
{
    IOrderCompoundItemComponent PrimaryComponent { get; }

    IOrderCompoundItemComponent SecondaryComponent { get; }
}
