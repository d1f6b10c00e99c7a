// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.UI;

/// <summary>Принтер чеков терминала.</summary>
public interface IReceiptPrinter
{
}
