using Plugin.App.Models.SailPlay;

namespace Plugin.App.Extensions;

/// <summary>
/// Проверки данных быстрого чекина (безопасны для null)
/// </summary>
public static class QuickCheckinDataExtensions
{
    /// <summary>В QR есть гость: телефон или карта</summary>
    public static bool HasGuest(this QuickCheckinData data) =>
        !string.IsNullOrWhiteSpace(data?.GuestInfo?.PhoneNumber) || !string.IsNullOrWhiteSpace(data?.GuestInfo?.CodeNumber);

    /// <summary>В QR есть номер заказа SailPlay</summary>
    public static bool HasOrder(this QuickCheckinData data) => !string.IsNullOrWhiteSpace(data?.Order);

    /// <summary>В QR есть промокод</summary>
    public static bool HasPromocode(this QuickCheckinData data) => !string.IsNullOrWhiteSpace(data?.Promocode);
}
