// Стенд: iikoFront Resto.Front.Api V8.
using System;

namespace Resto.Front.Api.Editors.Stubs;

/// <summary>Ссылка на клиента в сессии редактирования.</summary>
public interface IClientStub
{
    Guid Id { get; }
}
