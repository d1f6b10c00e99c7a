// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Assortment;

/// <summary>Одиночный модификатор блюда.</summary>
public interface ISimpleModifier
{
    IProduct Product { get; }
    int MinimumAmount { get; }
    int MaximumAmount { get; }
    int DefaultAmount { get; }
}
