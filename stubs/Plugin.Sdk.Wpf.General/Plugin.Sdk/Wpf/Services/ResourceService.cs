// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — тема оформления окон плагина.
using System.Windows;
using System.Windows.Media;
using Splat;

namespace Plugin.Sdk.Wpf.Services;

public abstract class ResourceService
{
    protected abstract bool IsDarkTheme { get; }

    public string ThemeName { get; private set; }

    public void Load()
    {
        ThemeName = IsDarkTheme ? "Dark" : "Light";
        Locator.CurrentMutable.RegisterConstant(this, typeof(ResourceService));
    }

    public void SetTheme(ResourceDictionary resources)
    {
        if (ThemeName == null) Load();
        var dark = ThemeName == "Dark";
        resources.MergedDictionaries.Add(new ResourceDictionary
        {
            ["BackgroundBrush"] = new SolidColorBrush(dark ? Color.FromRgb(0x2B, 0x2B, 0x2B) : Colors.White),
            ["ForegroundBrush"] = new SolidColorBrush(dark ? Colors.White : Color.FromRgb(0x21, 0x21, 0x21)),
            ["AccentBrush"] = new SolidColorBrush(Color.FromRgb(0xFF, 0xCC, 0x00))
        });
    }
}
