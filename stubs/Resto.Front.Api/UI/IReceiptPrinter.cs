// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.UI;

public interface IReceiptPrinter
{
}
