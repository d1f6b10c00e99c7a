// Стенд: iikoFront Resto.Front.Api V8.
using System;

namespace Resto.Front.Api.Editors.Stubs;

/// <summary>Ссылка на заказ в сессии редактирования.</summary>
public interface IOrderStub
{
    Guid Id { get; }
}
