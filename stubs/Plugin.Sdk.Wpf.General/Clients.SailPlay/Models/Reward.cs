// Стенд: клиент SailPlay (сервер недоступен) — награда акции.
using System.Collections.Generic;

namespace Clients.SailPlay.Models;

public class Reward
{
    public List<string> Skus { get; set; } = new();
}
