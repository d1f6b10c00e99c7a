// Стенд: клиент SailPlay (сервер недоступен) — ответ со списком акций.
using System.Collections.Generic;
using Clients.SailPlay.Models;

namespace Clients.SailPlay.ResponceContent;

public class MarketingActionsResponceContent : BaseResponceContent
{
    public List<MarketingAction> MarketingActionItems { get; set; } = new();
}
