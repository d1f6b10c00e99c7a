// Стенд: клиент SailPlay (сервер недоступен) — вид идентификатора гостя.
namespace Clients.SailPlay.Params;

public enum UserIdParam
{
    UserId,

    Phone,

    OriginUserId
}
