// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Payments;

public enum PaymentTypeKind
{
    Bonus
}
