// Стенд: клиент SailPlay (сервер недоступен) — статус ответа.
namespace Clients.SailPlay.Enums;

/// <summary>Статус ответа SailPlay.</summary>
public enum ResponceStatus
{
    Success,
    Warning,
    Error
}
