// Стенд: клиент SailPlay (сервер недоступен) — ключи параметров расчёта.
namespace Clients.SailPlay.Params;

public enum CalcParam
{
    User,

    Positions,

    Points
}
