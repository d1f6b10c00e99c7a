// Стенд: iikoFront Resto.Front.Api V8.
using System;
using System.Collections.Generic;
using System.Linq;
using Resto.Front.Api.Data.Assortment;

namespace Resto.Front.Api.InMemory;

internal abstract class OrderEntry
{
    public Guid Id { get; set; }
    public IProduct Product { get; set; }
    public List<ModifierItem> Modifiers { get; private set; } = new();
    public decimal ModifiersSum => Modifiers.Sum(m => m.Product.Price * m.Amount);

    public virtual OrderEntry Copy()
    {
        var copy = (OrderEntry)MemberwiseClone();
        copy.Modifiers = new List<ModifierItem>(Modifiers);
        return copy;
    }
}
