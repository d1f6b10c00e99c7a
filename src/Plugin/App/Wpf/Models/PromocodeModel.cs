namespace Plugin.App.Wpf.Models;

/// <summary>
/// Промокод в окне редактирования промокодов
/// </summary>
public class PromocodeModel
{
}
