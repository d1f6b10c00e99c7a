// Стенд: iikoFront Resto.Front.Api V8.
using System;

namespace Resto.Front.Api.Editors.Stubs;

public interface IClientStub
{
    Guid Id { get; }
}
