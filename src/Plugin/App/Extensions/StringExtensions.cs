using System.Text.RegularExpressions;
using Plugin.App.Models.Configs;

namespace Plugin.App.Extensions;

/// <summary>
/// Расширения строк
/// </summary>
public static class StringExtensions
{
    /// <summary>
    /// Применяет правило сканирования из конфигурации: значение из совпадения с регулярным выражением
    /// (первая группа, если она есть). Без правила или без совпадения значение не меняется.
    /// </summary>
    public static string UseScanRule(this string value, SailPlayPluginConfig config)
    {
        if (value == null || string.IsNullOrWhiteSpace(config?.ScanRule))
        {
            return value;
        }

        var match = Regex.Match(value, config.ScanRule);
        if (!match.Success)
        {
            return value;
        }

        return match.Groups.Count > 1 && match.Groups[1].Success ? match.Groups[1].Value : match.Value;
    }

    /// <summary>
    /// Телефон в виде 79991234567: только цифры, ведущая 8 и номер без кода страны приводятся к 7.
    /// </summary>
    public static string NormalizePhone(this string phone)
    {
        var digits = Regex.Replace(phone ?? "", @"\D", "");
        return digits.Length == 10 ? "7" + digits : digits.Length == 11 && digits[0] == '8' ? "7" + digits.Substring(1) : digits;
    }
}
