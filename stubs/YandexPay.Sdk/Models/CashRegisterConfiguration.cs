// Стенд: библиотека производителя YandexPay.Sdk (не раздаётся) — настройки кассы Яндекс Пэй.
namespace YandexPay.Sdk.Models;

public class CashRegisterConfiguration
{
    public string Server { get; set; }
    public string AuthorizationToken { get; set; }
    public string SoftwareAuthorization { get; set; }
    public string BranchId { get; set; }
    public string OrderPrefix { get; set; }
}
