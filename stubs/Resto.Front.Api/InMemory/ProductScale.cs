// Стенд: iikoFront Resto.Front.Api V8.
using Resto.Front.Api.Data.Assortment;

namespace Resto.Front.Api.InMemory;

internal sealed class ProductScale : IProductScale
{
    public ProductScale(string[] sizes) => DefaultSize = sizes.Length > 0 ? new ProductSize() : null;

    public IProductSize DefaultSize { get; }
}
