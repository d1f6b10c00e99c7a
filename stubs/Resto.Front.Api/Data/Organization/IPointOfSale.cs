// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Organization;

public interface IPointOfSale
{
}
