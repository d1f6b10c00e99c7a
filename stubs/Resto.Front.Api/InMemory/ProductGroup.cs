// Стенд: iikoFront Resto.Front.Api V8.
using System;
using Resto.Front.Api.Data.Assortment;

namespace Resto.Front.Api.InMemory;

internal sealed class ProductGroup : IProductGroup
{
    public Guid Id { get; } = Guid.NewGuid();
    public string Name { get; set; }
    public IProductGroup Parent { get; set; }
}
