// Стенд: iikoFront Resto.Front.Api V8.
using System.Collections.Generic;
using Resto.Front.Api.Data.Payments;

namespace Resto.Front.Api.InMemory;

internal sealed class PaymentScreenContext : IPaymentScreenUpdatedContext
{
    public IReadOnlyList<IPaymentItem> Payments { get; set; }
}
