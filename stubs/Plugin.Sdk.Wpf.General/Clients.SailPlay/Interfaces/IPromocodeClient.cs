// Стенд: клиент SailPlay (сервер недоступен) — промокоды.
using Clients.SailPlay.Models;
using RestSharp;

namespace Clients.SailPlay.Interfaces;

public interface IPromocodeClient
{
    RestResponse<Promocode> GetPromocode(string code);
}
