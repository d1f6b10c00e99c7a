namespace Plugin.App.Models;

/// <summary>
/// Правило обработки заказов (хранится в конфигурации)
/// </summary>
public class OrderHandlingRule
{
}
