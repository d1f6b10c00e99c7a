// Стенд: iikoFront Resto.Front.Api V8.
using System;
using Resto.Front.Api.Data.Payments;

namespace Resto.Front.Api.InMemory;

internal sealed class PaymentType : IPaymentType
{
    public Guid Id { get; } = Guid.NewGuid();
    public PaymentTypeKind Kind { get; set; }
}
