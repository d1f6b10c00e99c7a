// Стенд: клиент SailPlay (сервер недоступен) — пол гостя.
namespace Clients.SailPlay.Enums;

/// <summary>Пол гостя (как sex в SailPlay).</summary>
public enum Gender
{
    Male = 1,
    Female = 2
}
