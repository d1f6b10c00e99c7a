// Стенд: iikoFront Resto.Front.Api V8.
using System;

namespace Resto.Front.Api.Editors.Stubs;

/// <summary>Ссылка на гостя заказа в сессии редактирования.</summary>
public interface IOrderGuestItemStub
{
    Guid Id { get; }
}
