// Стенд: iikoFront Resto.Front.Api V8.
using Resto.Front.Api.Data.Assortment;

namespace Resto.Front.Api.InMemory;

internal sealed class CompoundItemTemplate : ICompoundItemTemplate
{
    public IProductScale Scale { get; set; }
}
