// Стенд: клиент SailPlay (сервер недоступен) — корзина номенклатуры.
using System.Collections.Generic;
using Clients.SailPlay.Models;
using Clients.SailPlay.ResponceContent;
using RestSharp;

namespace Clients.SailPlay.Interfaces;

public interface IBasketClient
{
    RestResponse<BaseResponceContent> AddCategories(List<BasketCategory> categories);

    RestResponse<BaseResponceContent> AddProducts(List<BasketProduct> products);

    RestResponse<BaseResponceContent> AddBrand(string name);
}
