// Стенд: клиент SailPlay (сервер недоступен) — вид идентификатора гостя.
namespace Clients.SailPlay.Params;

/// <summary>Чем задан гость в запросе.</summary>
public enum UserIdParam
{
    /// <summary>Id гостя в SailPlay.</summary>
    UserId,

    /// <summary>Телефон (сравниваются только цифры).</summary>
    Phone,

    /// <summary>Номер карты (origin_user_id).</summary>
    OriginUserId
}
