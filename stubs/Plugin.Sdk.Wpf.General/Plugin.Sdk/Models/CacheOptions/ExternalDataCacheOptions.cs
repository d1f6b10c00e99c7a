// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — параметры записи внешних данных заказа.
namespace Plugin.Sdk.Models.CacheOptions;

public sealed class ExternalDataCacheOptions
{
    public CacheType CacheType { get; set; }

    public bool IsPublic { get; set; }
}
