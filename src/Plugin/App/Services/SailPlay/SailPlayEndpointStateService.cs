using Plugin.App.Interfaces;

namespace Plugin.App.Services.SailPlay;

/// <summary>
/// Состояние точки подключения SailPlay
/// </summary>
public class SailPlayEndpointStateService : ISailPlayEndpointStateService
{
}
