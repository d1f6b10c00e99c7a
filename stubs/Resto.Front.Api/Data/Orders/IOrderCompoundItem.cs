// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Orders;

/// <summary>Составная позиция заказа из основного и второго компонента.</summary>
public interface IOrderCompoundItem : IOrderCookingItem
{
    IOrderCompoundItemComponent PrimaryComponent { get; }

    /// <summary>Второй компонент; null, если блюдо не делилось.</summary>
    IOrderCompoundItemComponent SecondaryComponent { get; }
}
