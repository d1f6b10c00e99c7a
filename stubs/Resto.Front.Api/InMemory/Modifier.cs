// Стенд: iikoFront Resto.Front.Api V8.
using Resto.Front.Api.Data.Assortment;

namespace Resto.Front.Api.InMemory;

internal sealed class Modifier : IChildModifier, ISimpleModifier
{
    public IProduct Product { get; set; }
    public int MinimumAmount { get; set; }
    public int MaximumAmount { get; set; }
    public int DefaultAmount { get; set; }
}
