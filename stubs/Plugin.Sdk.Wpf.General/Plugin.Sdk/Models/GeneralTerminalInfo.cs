// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — сведения о терминале.
namespace Plugin.Sdk.Models;

/// <summary>Сведения о терминале, на котором запущен плагин.</summary>
public sealed class GeneralTerminalInfo
{
    /// <summary>Папка файлов конфигурации терминала.</summary>
    public string ConfigFolder { get; set; }
}
