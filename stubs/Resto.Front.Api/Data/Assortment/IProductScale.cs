// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Assortment;

public interface IProductScale
{
    IProductSize DefaultSize { get; }
}
