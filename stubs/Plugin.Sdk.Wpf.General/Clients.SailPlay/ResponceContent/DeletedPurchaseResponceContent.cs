// Стенд: клиент SailPlay (сервер недоступен) — тип только из сигнатур, без членов.
namespace Clients.SailPlay.ResponceContent;

/// <summary>Ответ на удаление покупки (не используется стендом).</summary>
public class DeletedPurchaseResponceContent
{
}
