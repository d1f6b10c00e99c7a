// Стенд: библиотека производителя YandexPay.Sdk (не раздаётся) — настройки Яндекс Пэй.
using YandexPay.Sdk.Enums;

namespace YandexPay.Sdk.Models;

public class YPayConfiguration
{
    public string Server { get; set; }
    public string AuthorizationToken { get; set; }
    public string BranchId { get; set; }
    public string OrderPrefix { get; set; }
    public string SoftwareAuthorization { get; set; }
    public string SerialPortName { get; set; }
    public YPayApiVersion ApiVersion { get; set; } = YPayApiVersion.V1;
    public CashRegisterConfiguration CashRegister { get; set; }
}
