// Стенд: клиент SailPlay (сервер недоступен), отвечает из SailPlayServer в памяти.
using System.Collections.Generic;
using System.Linq;
using Clients.SailPlay.Interfaces;
using Clients.SailPlay.Models;
using Clients.SailPlay.Params;
using Clients.SailPlay.ResponceContent;
using RestSharp;

namespace Clients.SailPlay.Clients;

public class UserClient : SailPlayClientBase, IUserClient
{
    private const string NotFound = "Гость не найден";

    public RestResponse<UserData> GetUserInfo(KeyValuePair<UserIdParam, object> userId)
    {
        lock (Server)
        {
            var user = Server.FindUser(userId);
            return user is null ? Fail<UserData>(NotFound) : Answer(user);
        }
    }

    public RestResponse<UserData> UpdateUser(KeyValuePair<UserIdParam, object> userId, UserData changes)
    {
        lock (Server)
        {
            var user = Server.FindUser(userId);
            if (user is null)
                return Fail<UserData>(NotFound);

            user.FirstName = changes.FirstName ?? user.FirstName;
            user.MiddleName = changes.MiddleName ?? user.MiddleName;
            user.LastName = changes.LastName ?? user.LastName;
            user.BirthDate = changes.BirthDate ?? user.BirthDate;
            user.Sex = changes.Sex ?? user.Sex;
            return Answer(user);
        }
    }

    public RestResponse<BaseResponceContent> AddTags(KeyValuePair<UserIdParam, object> userId, List<string> tags)
    {
        lock (Server)
        {
            var user = Server.FindUser(userId);
            if (user is null)
                return Fail<BaseResponceContent>(NotFound);

            user.Tags.AddRange(tags.Distinct().Except(user.Tags).ToList());
            return Answer(new BaseResponceContent());
        }
    }

    public RestResponse<MarketingActionsResponceContent> GetMarketingActions()
    {
        lock (Server)
        {
            return Answer(new MarketingActionsResponceContent { MarketingActionItems = Server.MarketingActions });
        }
    }
}
