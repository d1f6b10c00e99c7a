using System.Reflection;
using Plugin.Sdk.Interfaces;
using Resto.Front.Api.Attributes;

namespace Plugin.App.Services;

/// <summary>
/// Общие константы плагина
/// </summary>
public class GeneralConstantsService : IGeneralConstantsService
{
    /// <summary>Номер лицензионного модуля из атрибута точки входа</summary>
    public int PluginLicenseModuleId { get; } =
        typeof(EntryPoint).GetCustomAttribute<PluginLicenseModuleIdAttribute>().ModuleId;
}
