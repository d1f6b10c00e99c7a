// Стенд: клиент SailPlay (сервер недоступен) — ответ со списком акций.
using System.Collections.Generic;
using Clients.SailPlay.Models;

namespace Clients.SailPlay.ResponceContent;

/// <summary>Маркетинговые акции партнёра.</summary>
public class MarketingActionsResponceContent : BaseResponceContent
{
    public List<MarketingAction> MarketingActionItems { get; set; } = new();
}
