// Стенд: клиент SailPlay (сервер недоступен) — промокоды.
using Clients.SailPlay.Models;
using RestSharp;

namespace Clients.SailPlay.Interfaces;

/// <summary>Промокоды SailPlay.</summary>
public interface IPromocodeClient
{
    /// <summary>Промокод (Status Error — не найден; IsAvailable — можно применить).</summary>
    RestResponse<Promocode> GetPromocode(string code);
}
