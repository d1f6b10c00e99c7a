// Стенд: клиент SailPlay (сервер недоступен) — настройки учётной записи.
namespace Clients.SailPlay.Models;

public class SailPlayConfig
{
    public string Server { get; set; }

    public string PinCode { get; set; }

    public string StoreDepartmentId { get; set; }

    public string StoreDepartmentKey { get; set; }
}
