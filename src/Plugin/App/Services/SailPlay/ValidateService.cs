/*
 * Checks scanned or typed values against fixed formats and against limits from the remote SailPlay
 * plugin configuration. The Toppen and card checks read that configuration through Get on each
 * call. The quick-checkin and phone checks depend only on the input string.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Plugin.App.Interfaces;
using Plugin.App.Models.Configs;
using Plugin.Sdk.Services;

namespace Plugin.App.Services.SailPlay;

/// <summary>
/// Проверка отсканированных и введённых значений
/// </summary>
public class ValidateService : IValidateService
{
    /// <summary>
    /// The quick-checkin prefix, compared case-sensitively with an ordinal comparison.
    /// </summary>
    private const string QuickCheckinPrefix = "s_p:";
    private readonly RemoteConfigurationService<SailPlayPluginConfig> _configurationService;

    public ValidateService(RemoteConfigurationService<SailPlayPluginConfig> configurationService)
    {
        _configurationService = configurationService;
    }

    /// <summary>Код Toppen: начинается с префикса из конфигурации Toppen и (если задана) имеет заданную длину</summary>
    public bool ToppenCheckin(string scannedCode)
    {
        // With no ToppenConfig or an empty CodePrefix, no code passes. A CodeLength of zero or
        // less disables the length check.
        var toppen = _configurationService.Get().ToppenConfig;
        return !string.IsNullOrEmpty(scannedCode) && !string.IsNullOrEmpty(toppen?.CodePrefix)
            && scannedCode.StartsWith(toppen.CodePrefix, StringComparison.Ordinal)
            && (toppen.CodeLength <= 0 || scannedCode.Length == toppen.CodeLength);
    }

    /// <summary>QR быстрого чекина: префикс "s_p:" или JSON-объект</summary>
    public bool QuickCheckin(string scannedCode)
    {
        if (string.IsNullOrWhiteSpace(scannedCode))
        {
            return false;
        }

        // Codes with the prefix pass whatever follows it.
        if (scannedCode.StartsWith(QuickCheckinPrefix, StringComparison.Ordinal))
        {
            return true;
        }

        try
        {
            // A string passes only if it starts with '{' after leading whitespace and parses as a
            // JSON object. Arrays and malformed JSON give false, and parse errors are caught.
            return scannedCode.TrimStart().StartsWith("{") && JToken.Parse(scannedCode) is JObject;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>Телефон: 10 цифр, можно с 7 или 8 впереди; пробелы, скобки, "+" и "-" допускаются</summary>
    public bool Phone(string phoneNumber) =>
        Regex.IsMatch(Regex.Replace(phoneNumber ?? "", @"[\s()+-]", ""), @"^[78]?\d{10}$");

    /// <summary>Карта: только цифры, длина по RangeCountCharCardNumber ("10" или "8-12"; пусто — любая)</summary>
    public bool Card(string cardNumber)
    {
        // Any non-digit character, including spaces or dashes, fails here before the length range
        // is read.
        if (string.IsNullOrEmpty(cardNumber) || !cardNumber.All(char.IsDigit))
        {
            return false;
        }

        // Example: "8-12" gives min 8 and max 12; "10" gives min and max 10; an empty setting
        // gives no min and no max.
        var range = (_configurationService.Get().RangeCountCharCardNumber ?? "").Split('-');
        var hasMin = int.TryParse(range[0].Trim(), out var min);
        // A single bound is both the minimum and the maximum. A missing or unparsable upper bound
        // means no maximum: "8-" gives 8 up to int.MaxValue.
        var max = range.Length > 1 ? int.TryParse(range[1].Trim(), out var upper) ? upper : int.MaxValue : hasMin ? min : int.MaxValue;
        // A missing or unparsable minimum becomes 1. Since empty input is already rejected, any
        // digit string then passes the lower bound.
        return cardNumber.Length >= (hasMin ? min : 1) && cardNumber.Length <= max;
    }
}
