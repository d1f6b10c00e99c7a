// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Payments;

public interface IPaymentItem
{
    IPaymentType Type { get; }
    decimal Sum { get; }
}
