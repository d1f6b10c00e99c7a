// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Payments;

/// <summary>Оплата в заказе или на экране оплаты.</summary>
public interface IPaymentItem
{
    IPaymentType Type { get; }
    decimal Sum { get; }
}
