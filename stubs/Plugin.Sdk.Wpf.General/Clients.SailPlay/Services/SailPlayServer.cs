// Стенд: сервер SailPlay (недоступен) — данные партнёра в памяти, их заполняют тесты.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Clients.SailPlay.Models;
using Clients.SailPlay.Params;

namespace Clients.SailPlay.Services;

public class SailPlayServer
{
    public static SailPlayServer Current { get; set; } = new();

    public List<UserData> Users { get; } = new();

    public Dictionary<string, List<PurchaseCartPosition>> Purchases { get; } = new();

    public List<Promocode> Promocodes { get; } = new();

    public List<MarketingAction> MarketingActions { get; } = new();

    public List<BasketCategory> BasketCategories { get; } = new();

    public List<BasketProduct> BasketProducts { get; } = new();

    public string Brand { get; set; }

    public decimal PointsPercent { get; set; } = 5;

    public decimal MaxPointsPercent { get; set; } = 50;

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
