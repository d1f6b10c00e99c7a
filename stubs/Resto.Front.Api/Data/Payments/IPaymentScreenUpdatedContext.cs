// Стенд: iikoFront Resto.Front.Api V8.
using System.Collections.Generic;

namespace Resto.Front.Api.Data.Payments;

public interface IPaymentScreenUpdatedContext
{
    IReadOnlyList<IPaymentItem> Payments { get; }
}
