// Стенд: клиент SailPlay (сервер недоступен) — гости.
using System.Collections.Generic;
using Clients.SailPlay.Models;
using Clients.SailPlay.Params;
using Clients.SailPlay.ResponceContent;
using RestSharp;

namespace Clients.SailPlay.Interfaces;

public interface IUserClient
{
    RestResponse<UserData> GetUserInfo(KeyValuePair<UserIdParam, object> userId);

    RestResponse<UserData> UpdateUser(KeyValuePair<UserIdParam, object> userId, UserData changes);

    RestResponse<BaseResponceContent> AddTags(KeyValuePair<UserIdParam, object> userId, List<string> tags);

    RestResponse<MarketingActionsResponceContent> GetMarketingActions();
}
