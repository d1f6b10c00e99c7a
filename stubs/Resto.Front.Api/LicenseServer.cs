// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api;

/// <summary>
/// Стенд сервера лицензий iiko. Лицензий здесь нет, и он отказывает любому модулю:
/// ключа, настройки или переключателя, которые это меняют, нет.
/// </summary>
public sealed class LicenseServer
{
    /// <summary>Запрос лицензии на модуль; ответ — отказ.</summary>
    public string RequestLicense(int moduleId) => $"Лицензия на модуль {moduleId} не выдана";
}
