// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — вид кэширования внешних данных заказа.
namespace Plugin.Sdk.Models.CacheOptions;

/// <summary>Вид кэширования внешних данных заказа.</summary>
public enum CacheType
{
    None,
    Absolute,
    Sliding
}
