// Стенд: клиент SailPlay (сервер недоступен) — ключи параметров расчёта.
namespace Clients.SailPlay.Params;

/// <summary>Ключи параметров расчёта корзины (Dictionary&lt;CalcParam, object&gt;).</summary>
public enum CalcParam
{
    /// <summary>Гость: KeyValuePair&lt;UserIdParam, object&gt;; нет ключа — аноним.</summary>
    User,

    /// <summary>Позиции: IEnumerable&lt;PurchaseCartPosition&gt; (Product.Sku, Price за единицу, Quantity).</summary>
    Positions,

    /// <summary>Баллы, которые гость хочет списать (decimal).</summary>
    Points
}
