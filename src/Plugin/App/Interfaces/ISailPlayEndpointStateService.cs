namespace Plugin.App.Interfaces;

/// <summary>
/// Состояние точки подключения SailPlay
/// </summary>
public interface ISailPlayEndpointStateService
{
}
