// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Editors.Stubs;

/// <summary>Компонент составной позиции, добавленный в сессии редактирования.</summary>
public interface INewOrderCompoundItemComponentStub : IOrderItemStub
{
}
