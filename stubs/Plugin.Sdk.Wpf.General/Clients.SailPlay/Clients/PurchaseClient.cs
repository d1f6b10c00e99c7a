// Стенд: клиент SailPlay (сервер недоступен), отвечает и считает корзину по SailPlayServer в памяти.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Clients.SailPlay.Interfaces;
using Clients.SailPlay.Models;
using Clients.SailPlay.Params;
using Clients.SailPlay.ResponceContent;
using RestSharp;

namespace Clients.SailPlay.Clients;

public class PurchaseClient : SailPlayClientBase, IPurchaseClient
{
    public RestResponse<PurchaseResponceContent> GetPurchase(string orderNum)
    {
        lock (Server)
        {
            return orderNum != null && Server.Purchases.TryGetValue(orderNum, out var positions)
                ? Answer(new PurchaseResponceContent { Cart = new PurchaseCartData { Cart = new PurchaseCart { Positions = positions } } })
                : Fail<PurchaseResponceContent>("Покупка не найдена");
        }
    }

    public RestResponse<CalcData> Calc(Dictionary<CalcParam, object> parameters)
    {
        lock (Server)
        {
            UserData user = null;
            if (parameters.TryGetValue(CalcParam.User, out var id) && id != null)
            {
                user = id is KeyValuePair<UserIdParam, object> userId ? Server.FindUser(userId) : null;
                if (user is null)
                    return Fail<CalcData>("Гость не найден");
            }

            var positions = parameters.TryGetValue(CalcParam.Positions, out var value) && value is IEnumerable<PurchaseCartPosition> list
                ? list.ToList()
                : new List<PurchaseCartPosition>();
            var total = positions.Sum(x => x.Price * x.Quantity);
            var max = user is null
                ? 0m
                : Math.Max(0m, Math.Min(user.Points?.Confirmed ?? 0m, Math.Floor(total * Server.MaxPointsPercent / 100)));
            var requested = parameters.TryGetValue(CalcParam.Points, out var points) && points != null
                ? Convert.ToDecimal(points, CultureInfo.InvariantCulture)
                : 0m;
            var spent = Math.Min(Math.Max(requested, 0m), max);
            var applied = Server.MarketingActions.Where(x => total >= x.MinCartTotal).ToList();

            return Answer(new CalcData
            {
                Cart = new CartData
                {
                    TotalDiscountPoints = spent,
                    TotalDiscountPointsMaxForUser = max,
                    TotalPoints = user is null ? 0m : Math.Floor((total - spent) * Server.PointsPercent / 100)
                },
                MarketingActionsApplied = applied,
                PossibleMarketingActions = Server.MarketingActions.Except(applied).ToList()
            });
        }
    }
}
