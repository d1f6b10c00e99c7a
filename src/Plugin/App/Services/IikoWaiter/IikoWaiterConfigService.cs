namespace Plugin.App.Services.IikoWaiter;

/// <summary>
/// Настройки iikoWaiter
/// </summary>
public class IikoWaiterConfigService
{
}
