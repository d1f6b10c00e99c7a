// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.OperationContexts;

public interface INavigatingToPaymentScreenOperationContext
{
}
