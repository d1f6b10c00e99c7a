// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — поле ввода с подписью.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Plugin.Sdk.Wpf.Controls;

public class TouchInputWithDescription : UserControl
{
    public static readonly DependencyProperty TextProperty = DependencyProperty.Register(nameof(Text), typeof(string),
        typeof(TouchInputWithDescription), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register(nameof(Description),
        typeof(string), typeof(TouchInputWithDescription));

    public TouchInputWithDescription()
    {
        var description = new TextBlock();
        description.SetBinding(TextBlock.TextProperty, new Binding(nameof(Description)) { Source = this });
        var input = new TextBox { FontSize = 18, Padding = new Thickness(4) };
        input.SetBinding(TextBox.TextProperty, new Binding(nameof(Text))
        {
            Source = this, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
        });
        Content = new StackPanel { Children = { description, input } };
    }

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public string Description
    {
        get => (string)GetValue(DescriptionProperty);
        set => SetValue(DescriptionProperty, value);
    }
}
