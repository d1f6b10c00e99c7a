// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Assortment;

/// <summary>Модификатор внутри групповой модификации блюда.</summary>
public interface IChildModifier
{
    IProduct Product { get; }
    int MinimumAmount { get; }
    int MaximumAmount { get; }
    int DefaultAmount { get; }
}
