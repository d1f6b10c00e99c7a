// Стенд: iikoFront Resto.Front.Api V8.
using System;
using System.Collections.Generic;
using System.Linq;
using Resto.Front.Api.Data.Assortment;

namespace Resto.Front.Api.InMemory;

internal sealed class ProductScale : IProductScale
{
    public ProductScale(string name, string[] sizes)
    {
        Name = name;
        Sizes = sizes.Select(size => new ProductSize { Name = size }).ToList();
    }

    public Guid Id { get; } = Guid.NewGuid();
    public string Name { get; }
    public IReadOnlyList<IProductSize> Sizes { get; }
    public IProductSize DefaultSize => Sizes.FirstOrDefault();
}
