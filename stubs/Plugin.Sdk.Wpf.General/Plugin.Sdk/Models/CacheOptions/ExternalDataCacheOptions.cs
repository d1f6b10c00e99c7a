// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — параметры записи внешних данных заказа.
namespace Plugin.Sdk.Models.CacheOptions;

/// <summary>Параметры записи внешних данных заказа.</summary>
public sealed class ExternalDataCacheOptions
{
    public CacheType CacheType { get; set; }

    /// <summary>Данные видны другим плагинам.</summary>
    public bool IsPublic { get; set; }
}
