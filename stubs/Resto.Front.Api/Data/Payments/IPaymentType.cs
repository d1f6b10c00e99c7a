// Стенд: iikoFront Resto.Front.Api V8.
using System;

namespace Resto.Front.Api.Data.Payments;

public interface IPaymentType
{
    Guid Id { get; }
    PaymentTypeKind Kind { get; }
}
