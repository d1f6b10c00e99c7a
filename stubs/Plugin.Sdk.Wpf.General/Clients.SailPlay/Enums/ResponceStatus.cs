// Стенд: клиент SailPlay (сервер недоступен) — статус ответа.
namespace Clients.SailPlay.Enums;

public enum ResponceStatus
{
    Success,
    Warning,
    Error
}
