// Стенд: iikoFront Resto.Front.Api V8.
using System;
using System.Collections.Generic;
using Resto.Front.Api.Data.Assortment;

namespace Resto.Front.Api.InMemory;

internal sealed class Product : IProduct
{
    public Guid Id { get; } = Guid.NewGuid();
    public string Number { get; set; }
    public string Name { get; set; }
    public decimal Price { get; set; }
    public IProductGroup Parent { get; set; }
    public IProductScale Scale { get; set; }
    public ICompoundItemTemplate Template { get; set; }
    public List<IGroupModifier> GroupModifiers { get; } = new();
    public List<ISimpleModifier> SimpleModifiers { get; } = new();
    IReadOnlyList<IGroupModifier> IProduct.GroupModifiers => GroupModifiers;
    IReadOnlyList<ISimpleModifier> IProduct.SimpleModifiers => SimpleModifiers;
}
