// Стенд: клиент SailPlay (сервер недоступен) — награда акции.
using System.Collections.Generic;

namespace Clients.SailPlay.Models;

/// <summary>Награда акции: товары по SKU.</summary>
public class Reward
{
    public List<string> Skus { get; set; } = new();
}
