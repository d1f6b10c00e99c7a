// Стенд: iikoFront Resto.Front.Api V8.
using System.Collections.Generic;

namespace Resto.Front.Api.Data.Payments;

/// <summary>Состояние экрана оплаты после его изменения.</summary>
public interface IPaymentScreenUpdatedContext
{
    IReadOnlyList<IPaymentItem> Payments { get; }
}
