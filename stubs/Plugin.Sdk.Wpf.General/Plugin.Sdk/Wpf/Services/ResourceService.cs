// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — тема оформления окон плагина.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Splat;

namespace Plugin.Sdk.Wpf.Services;

public abstract class ResourceService
{
    protected abstract bool IsDarkTheme { get; }

    public string ThemeName { get; private set; }

    public Brush Background => new SolidColorBrush(ThemeName == "Dark" ? Color.FromRgb(0x2B, 0x2B, 0x2B) : Colors.White);

    public void Load()
    {
        ThemeName = IsDarkTheme ? "Dark" : "Light";
        Locator.CurrentMutable.RegisterConstant(this, typeof(ResourceService));
    }

    public void SetTheme(ResourceDictionary resources)
    {
        if (ThemeName == null) Load();
        var foreground = new SolidColorBrush(ThemeName == "Dark" ? Colors.White : Color.FromRgb(0x21, 0x21, 0x21));
        var theme = new ResourceDictionary();
        // Подписи флажков и переключателей лежат на фоне окна; поле рамки флажка остаётся за шаблоном, чтобы галочка была видна.
        foreach (var type in new[] { typeof(TextBlock), typeof(CheckBox), typeof(RadioButton), typeof(TextBox), typeof(Button) })
        {
            var style = new Style(type);
            style.Setters.Add(new Setter(TextElement.ForegroundProperty, foreground));
            if (type == typeof(TextBox) || type == typeof(Button))
                style.Setters.Add(new Setter(Control.BackgroundProperty, Background));
            theme.Add(type, style);
        }
        resources.MergedDictionaries.Add(theme);
    }
}
