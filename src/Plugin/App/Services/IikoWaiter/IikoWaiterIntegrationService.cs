namespace Plugin.App.Services.IikoWaiter;

/// <summary>
/// Интеграция с iikoWaiter
/// </summary>
public class IikoWaiterIntegrationService
{
}
