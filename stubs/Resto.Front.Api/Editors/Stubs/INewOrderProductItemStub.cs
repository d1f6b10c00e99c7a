// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Editors.Stubs;

/// <summary>Позиция-блюдо, добавленная в сессии редактирования.</summary>
public interface INewOrderProductItemStub : IOrderCookingItemStub
{
}
