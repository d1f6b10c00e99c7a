// Стенд: iikoFront Resto.Front.Api V8.
using System;

namespace Resto.Front.Api.Data.Assortment;

public interface IProductSize
{
    Guid Id { get; }
    string Name { get; }
}
