using Newtonsoft.Json;

namespace Plugin.App.Models.SailPlay;

/// <summary>
/// Гость из QR-кода быстрого чекина
/// </summary>
public class QuickCheckinGuestInfo
{
    private string _phoneNumberNormalize;

    /// <summary>Телефон, как ввёл гость</summary>
    [JsonProperty("phone_number")]
    public string PhoneNumber { get; set; }

    /// <summary>Телефон в нормализованном виде (79991234567)</summary>
    [JsonProperty("phone_number_normalize")]
    public string PhoneNumberNormalize
    {
        get => _phoneNumberNormalize ?? PhoneNumber;
        set => _phoneNumberNormalize = value;
    }

    /// <summary>Номер карты (кода) гостя</summary>
    [JsonProperty("code_number")]
    public string CodeNumber { get; set; }

    /// <summary>Платёжный токен Яндекс Пэй</summary>
    [JsonProperty("yandex_payment_token")]
    public string YandexPaymentToken { get; set; }
}
