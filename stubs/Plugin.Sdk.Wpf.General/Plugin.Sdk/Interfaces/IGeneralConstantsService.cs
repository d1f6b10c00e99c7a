// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — общие константы плагина.
namespace Plugin.Sdk.Interfaces;

/// <summary>Общие константы плагина.</summary>
public interface IGeneralConstantsService
{
    /// <summary>Номер лицензионного модуля плагина.</summary>
    int PluginLicenseModuleId { get; }
}
