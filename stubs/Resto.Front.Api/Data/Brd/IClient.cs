// Стенд: iikoFront Resto.Front.Api V8.
using System.Collections.Generic;
using Resto.Front.Api.Editors.Stubs;

namespace Resto.Front.Api.Data.Brd;

public interface IClient : IClientStub
{
    string Name { get; }
    IReadOnlyList<IPhone> Phones { get; }
    string CardNumber { get; }
}
