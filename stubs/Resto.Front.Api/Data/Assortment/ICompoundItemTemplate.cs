// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Assortment;

public interface ICompoundItemTemplate
{
    IProductScale Scale { get; }
}
