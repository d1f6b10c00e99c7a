// Стенд: iikoFront Resto.Front.Api V8.
using System;
using System.Collections.Generic;
using Resto.Front.Api.Data.Brd;

namespace Resto.Front.Api.InMemory;

internal sealed class Client : IClient
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public IReadOnlyList<IPhone> Phones { get; set; }
    public string CardNumber { get; set; }
}
