// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — общие константы плагина.
namespace Plugin.Sdk.Interfaces;

public interface IGeneralConstantsService
{
    int PluginLicenseModuleId { get; }
}
