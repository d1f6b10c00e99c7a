// Стенд: клиент SailPlay (сервер недоступен), записывает номенклатуру в SailPlayServer в памяти.
using System.Collections.Generic;
using Clients.SailPlay.Interfaces;
using Clients.SailPlay.Models;
using Clients.SailPlay.ResponceContent;
using RestSharp;

namespace Clients.SailPlay.Clients;

public class BasketClient : SailPlayClientBase, IBasketClient
{
    public RestResponse<BaseResponceContent> AddCategories(List<BasketCategory> categories)
    {
        lock (Server)
            Server.BasketCategories.AddRange(Copy(categories));
        return Answer(new BaseResponceContent());
    }

    public RestResponse<BaseResponceContent> AddProducts(List<BasketProduct> products)
    {
        lock (Server)
            Server.BasketProducts.AddRange(Copy(products));
        return Answer(new BaseResponceContent());
    }

    public RestResponse<BaseResponceContent> AddBrand(string name)
    {
        lock (Server)
            Server.Brand = name;
        return Answer(new BaseResponceContent());
    }
}
