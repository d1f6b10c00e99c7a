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
}
