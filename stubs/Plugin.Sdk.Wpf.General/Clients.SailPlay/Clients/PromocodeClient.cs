// Стенд: клиент SailPlay (сервер недоступен), отвечает из SailPlayServer в памяти.
using System;
using System.Linq;
using Clients.SailPlay.Interfaces;
using Clients.SailPlay.Models;
using RestSharp;

namespace Clients.SailPlay.Clients;

public class PromocodeClient : SailPlayClientBase, IPromocodeClient
{
    public RestResponse<Promocode> GetPromocode(string code)
    {
        lock (Server)
        {
            var promocode = Server.Promocodes.FirstOrDefault(x =>
                string.Equals(x.Code, code?.Trim(), StringComparison.OrdinalIgnoreCase));
            return promocode is null ? Fail<Promocode>("Промокод не найден") : Answer(promocode);
        }
    }
}
