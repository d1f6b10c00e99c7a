// Стенд: iikoFront Resto.Front.Api V8.
using System;

namespace Resto.Front.Api.Data.Assortment;

public interface ICompoundItemTemplate
{
    Guid Id { get; }
    string Name { get; }
    IProductScale Scale { get; }
}
