// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — сведения о терминале.
namespace Plugin.Sdk.Models;

public sealed class GeneralTerminalInfo
{
    public string ConfigFolder { get; set; }
}
