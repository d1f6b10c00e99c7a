// Стенд: клиент SailPlay (сервер недоступен) — ответ расчёта корзины.
using System.Collections.Generic;
using Clients.SailPlay.ResponceContent;

namespace Clients.SailPlay.Models;

public class CalcData : BaseResponceContent
{
    public CartData Cart { get; set; }

    public List<MarketingAction> MarketingActionsApplied { get; set; } = new();

    public List<MarketingAction> PossibleMarketingActions { get; set; } = new();
}
