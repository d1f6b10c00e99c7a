// Стенд: клиент SailPlay (сервер недоступен) — тип только из сигнатур, без членов.
namespace Clients.SailPlay.Models;

public class ActionsBalance
{
}
