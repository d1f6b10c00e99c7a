namespace Plugin.App.Services.Integrations;

/// <summary>
/// Интеграция с ВТБ
/// </summary>
public class VtbIntegrationService
{
}
