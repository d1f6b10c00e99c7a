// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Editors.Stubs;

public interface INewOrderProductItemStub : IOrderCookingItemStub
{
}
