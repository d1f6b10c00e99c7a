// Стенд: сервер SailPlay (недоступен) — данные партнёра в памяти, их заполняют тесты.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Clients.SailPlay.Models;
using Clients.SailPlay.Params;

namespace Clients.SailPlay.Services;

/// <summary>
/// SailPlay в памяти: гости, покупки, промокоды, акции, корзина номенклатуры и доли расчёта.
/// Клиенты отвечают из <see cref="Current"/>.
/// </summary>
public class SailPlayServer
{
    public static SailPlayServer Current { get; set; } = new();

    public List<UserData> Users { get; } = new();

    /// <summary>Позиции покупок по номеру заказа.</summary>
    public Dictionary<string, List<PurchaseCartPosition>> Purchases { get; } = new();

    public List<Promocode> Promocodes { get; } = new();

    public List<MarketingAction> MarketingActions { get; } = new();

    /// <summary>Полученные корзиной категории (каждая отправка добавляется).</summary>
    public List<BasketCategory> BasketCategories { get; } = new();

    /// <summary>Полученные корзиной товары (каждая отправка добавляется).</summary>
    public List<BasketProduct> BasketProducts { get; } = new();

    public string Brand { get; set; }

    /// <summary>Процент начисления баллов от оплаченной суммы.</summary>
    public decimal PointsPercent { get; set; } = 5;

    /// <summary>Наибольшая доля корзины (в процентах), оплачиваемая баллами.</summary>
    public decimal MaxPointsPercent { get; set; } = 50;

    /// <summary>Гость по идентификатору; null — не найден.</summary>
    public UserData FindUser(KeyValuePair<UserIdParam, object> userId)
    {
        var value = System.Convert.ToString(userId.Value, CultureInfo.InvariantCulture);
        if (string.IsNullOrWhiteSpace(value))
            return null;

        return userId.Key switch
        {
            UserIdParam.Phone => Digits(value) is { Length: > 0 } phone ? Users.FirstOrDefault(u => Digits(u.Phone) == phone) : null,
            UserIdParam.OriginUserId => Users.FirstOrDefault(u => u.OriginUserId == value.Trim()),
            _ => Users.FirstOrDefault(u => u.Id.ToString(CultureInfo.InvariantCulture) == value.Trim())
        };
    }

    private static string Digits(string phone)
    {
        var digits = new string((phone ?? "").Where(char.IsDigit).ToArray());
        return digits.Length == 11 && digits[0] == '8' ? "7" + digits.Substring(1) : digits;
    }
}
