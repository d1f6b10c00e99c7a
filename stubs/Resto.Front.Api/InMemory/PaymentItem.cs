// Стенд: iikoFront Resto.Front.Api V8.
using Resto.Front.Api.Data.Payments;

namespace Resto.Front.Api.InMemory;

internal sealed class PaymentItem : IPaymentItem
{
    public IPaymentType Type { get; set; }
    public decimal Sum { get; set; }
}
