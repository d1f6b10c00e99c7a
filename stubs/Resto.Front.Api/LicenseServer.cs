// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api;

public sealed class LicenseServer
{
    public string RequestLicense(int moduleId) => $"Лицензия на модуль {moduleId} не выдана";
}
