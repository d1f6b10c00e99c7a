// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.OperationContexts;

/// <summary>Контекст перехода на экран оплаты.</summary>
public interface INavigatingToPaymentScreenOperationContext
{
}
