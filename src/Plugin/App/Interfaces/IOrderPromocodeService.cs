/*
 * Contract for promocodes kept on an order: add one, replace the whole list, or read the last code
 * or all of them. It can also check or look up a single code, with an optional phone.
 * CheckPromocode reports its result as a PromocodeStatus.
 */
using System.Collections.Generic;
using Clients.SailPlay.Models;
using Plugin.App.Enums;
using Resto.Front.Api.Data.Orders;

namespace Plugin.App.Interfaces
{
    public interface IOrderPromocodeService
    {
        void AddPromocode(IOrder order, string promocode);
        void SetPromocodes(IOrder order, List<string> promocodes);
        string GetLastPromocode(IOrder order);
        List<string> GetPromocodes(IOrder order);
        PromocodeStatus CheckPromocode(string promocode, string phone = null);
        Promocode GetPromocodeInfo(string promocode, string phone = null);
    }
}
