using Plugin.App.Enums;

namespace Plugin.App.Models;

/// <summary>
/// Параметры открытия окна
/// </summary>
public class WindowOptions
{
    /// <summary>Способ открытия</summary>
    public OpenKind OpenKind { get; set; }
}
