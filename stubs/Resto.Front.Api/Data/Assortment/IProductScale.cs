// Стенд: iikoFront Resto.Front.Api V8.
using System;
using System.Collections.Generic;

namespace Resto.Front.Api.Data.Assortment;

public interface IProductScale
{
    Guid Id { get; }
    string Name { get; }
    IReadOnlyList<IProductSize> Sizes { get; }
    IProductSize DefaultSize { get; }
}
