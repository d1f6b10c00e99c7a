// Стенд: iikoFront Resto.Front.Api V8.
using System;
using Resto.Front.Api.Data.Assortment;

namespace Resto.Front.Api.InMemory;

internal sealed class CompoundItemTemplate : ICompoundItemTemplate
{
    public Guid Id { get; } = Guid.NewGuid();
    public string Name { get; set; }
    public IProductScale Scale { get; set; }
}
