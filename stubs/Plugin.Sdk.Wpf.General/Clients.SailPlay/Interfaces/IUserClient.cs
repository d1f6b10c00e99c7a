// Стенд: клиент SailPlay (сервер недоступен) — гости.
using System.Collections.Generic;
using Clients.SailPlay.Models;
using Clients.SailPlay.Params;
using Clients.SailPlay.ResponceContent;
using RestSharp;

namespace Clients.SailPlay.Interfaces;

/// <summary>Гости SailPlay и акции партнёра.</summary>
public interface IUserClient
{
    /// <summary>Гость (Status Error — не найден).</summary>
    RestResponse<UserData> GetUserInfo(KeyValuePair<UserIdParam, object> userId);

    /// <summary>Меняет непустые поля FirstName, MiddleName, LastName, BirthDate, Sex; отдаёт гостя.</summary>
    RestResponse<UserData> UpdateUser(KeyValuePair<UserIdParam, object> userId, UserData changes);

    RestResponse<BaseResponceContent> AddTags(KeyValuePair<UserIdParam, object> userId, List<string> tags);

    RestResponse<MarketingActionsResponceContent> GetMarketingActions();
}
