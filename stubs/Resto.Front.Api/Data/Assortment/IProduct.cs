// Стенд: iikoFront Resto.Front.Api V8.
using System;
using System.Collections.Generic;

namespace Resto.Front.Api.Data.Assortment;

public interface IProduct
{
    Guid Id { get; }

    string Number { get; }
    string Name { get; }
    decimal Price { get; }
    IProductGroup Parent { get; }
    IProductScale Scale { get; }
    ICompoundItemTemplate Template { get; }
    IReadOnlyList<IGroupModifier> GroupModifiers { get; }
    IReadOnlyList<ISimpleModifier> SimpleModifiers { get; }
}
