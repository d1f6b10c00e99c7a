namespace Plugin.App.Models;

/// <summary>
/// Заказ SailPlay, собранный из заказов iiko
/// </summary>
public class SailPlayOrder
{
}
