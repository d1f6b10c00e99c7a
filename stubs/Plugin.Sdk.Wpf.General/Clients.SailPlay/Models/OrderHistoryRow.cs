// Стенд: клиент SailPlay (сервер недоступен) — тип только из сигнатур, без членов.
namespace Clients.SailPlay.Models;

/// <summary>Модель SailPlay, которую не читает ни один вызов.</summary>
public class OrderHistoryRow
{
}
