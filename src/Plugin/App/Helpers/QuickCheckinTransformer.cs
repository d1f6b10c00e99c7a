using YandexPay.Sdk.Interfaces;

namespace Plugin.App.Helpers;

/// <summary>
/// Преобразование строки быстрого чекина для Яндекс Пэй
/// </summary>
public class QuickCheckinTransformer : IStringTransformer
{
}
