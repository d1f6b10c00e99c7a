// Стенд: iikoFront Resto.Front.Api V8.
using System;

namespace Resto.Front.Api.Editors.Stubs;

/// <summary>Ссылка на позицию заказа (или компонент составной позиции) в сессии редактирования.</summary>
public interface IOrderItemStub
{
    Guid Id { get; }
}
