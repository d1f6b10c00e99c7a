// Стенд: клиент SailPlay (сервер недоступен) — пол гостя.
namespace Clients.SailPlay.Enums;

public enum Gender
{
    Male = 1,
    Female = 2
}
