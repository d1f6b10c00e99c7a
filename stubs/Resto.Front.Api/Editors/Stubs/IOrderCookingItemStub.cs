// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Editors.Stubs;

/// <summary>Ссылка на готовящуюся позицию заказа.</summary>
public interface IOrderCookingItemStub : IOrderItemStub
{
}
