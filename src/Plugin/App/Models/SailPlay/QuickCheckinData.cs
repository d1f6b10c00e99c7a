using Newtonsoft.Json;

namespace Plugin.App.Models.SailPlay;

/// <summary>
/// Данные QR-кода быстрого чекина
/// </summary>
public class QuickCheckinData
{
    /// <summary>Гость</summary>
    [JsonProperty("guest_info")]
    public QuickCheckinGuestInfo GuestInfo { get; set; }

    /// <summary>Номер заказа SailPlay для повторения</summary>
    [JsonProperty("order")]
    public string Order { get; set; }

    /// <summary>Промокод</summary>
    [JsonProperty("promocode")]
    public string Promocode { get; set; }
}
