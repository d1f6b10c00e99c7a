// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — вид кэширования внешних данных заказа.
namespace Plugin.Sdk.Models.CacheOptions;

public enum CacheType
{
    Absolute
}
