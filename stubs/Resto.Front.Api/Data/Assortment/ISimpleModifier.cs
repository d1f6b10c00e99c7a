// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Assortment;

public interface ISimpleModifier
{
    IProduct Product { get; }
    int MinimumAmount { get; }
    int MaximumAmount { get; }
}
