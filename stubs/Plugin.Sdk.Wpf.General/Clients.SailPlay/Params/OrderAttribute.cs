// Стенд: клиент SailPlay (сервер недоступен) — тип только из сигнатур, без членов.
namespace Clients.SailPlay.Params;

/// <summary>Атрибут заказа SailPlay (не используется стендом).</summary>
public class OrderAttribute
{
}
