// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Organization;

/// <summary>Точка продаж (касса).</summary>
public interface IPointOfSale
{
}
