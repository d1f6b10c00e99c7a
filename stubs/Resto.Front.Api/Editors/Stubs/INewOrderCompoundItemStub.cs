// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Editors.Stubs;

/// <summary>Составная позиция, добавленная в сессии редактирования.</summary>
public interface INewOrderCompoundItemStub : IOrderCookingItemStub
{
}
