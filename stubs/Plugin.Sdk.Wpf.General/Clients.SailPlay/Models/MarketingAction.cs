// Стенд: клиент SailPlay (сервер недоступен) — маркетинговая акция.
using System.Collections.Generic;

namespace Clients.SailPlay.Models;

public class MarketingAction
{
    public string Name { get; set; }

    public Dictionary<string, string> Attributes { get; set; } = new();

    public List<Reward> Rewards { get; set; } = new();

    public decimal MinCartTotal { get; set; }
}
