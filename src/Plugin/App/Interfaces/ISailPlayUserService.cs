/*
 * Contract for guest operations against the loyalty service. Most lookups come in pairs, one keyed
 * by card and one suffixed ByPhone. The history and personal-action reads can also take a
 * UserData. Tag writes return a bool and take phone and card as optional arguments, both null by
 * default. Check-in has start and cancel calls for both card and phone.
 */
using System.Collections.Generic;
using Clients.SailPlay.Enums;
using Clients.SailPlay.Models;
using Clients.SailPlay.ResponceContent;
using Plugin.App.Enums;
using Plugin.App.Models.SailPlay;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;

namespace Plugin.App.Interfaces
{
    public interface ISailPlayUserService
    {
        UserData CreateGuest(string phone, string card, RegistrationType registrationType);
        UserData CreateNewCard(string phone, string newCard, RegistrationType registrationType);
        ActionsBalance GetActionsBalance(string card);
        ActionsBalance GetActionsBalanceByPhone(string phone);
        List<AttributeDishItem> GetBonusProducts(string card);
        List<AttributeDishItem> GetBonusProductsByPhone(string phone);
        List<AttributeDishItem> GetFavoriteProducts(string card);
        List<AttributeDishItem> GetFavoriteProductsByPhone(string phone);
        OrderHistoryRow[] GetOrdersHistory(string card);
        OrderHistoryRow[] GetOrdersHistory(UserData user);
        OrderHistoryRow[] GetOrdersHistoryByPhone(string phone);
        PointsHistoryRow[] GetPointsHistory(string card);
        PointsHistoryRow[] GetPointsHistory(UserData user);
        PointsHistoryRow[] GetPointsHistoryByPhone(string phone);
        MarketingAction[] GetPersonalActions(UserData user);
        MarketingAction[] GetPersonalActions(string card);
        MarketingAction[] GetPersonalActionsByPhone(string phone);
        List<AttributeDishItem> GetRecommendationProducts(string card);
        List<AttributeDishItem> GetRecommendationProductsByPhone(string phone);
        List<TagModel> GetTags(string card, List<TagModel> tags = null);
        List<TagModel> GetTagsByPhone(string phone, List<TagModel> tags = null);
        List<TagModel> GetCategoryTags(TagCategoryName categoryName, bool refreshCache = false);
        /// <summary>
        /// timeout defaults to 10 and history to 1; both are plain ints, and what they mean is left
        /// to the implementation.
        /// </summary>
        UserData GetUserData(string card, int timeout = 10, int history = 1);
        UserData GetUserDataByPhone(string phone, int timeout = 10, int history = 1);
        UserPrivilegeItem[] GetUserPrivileges(string card);
        UserPrivilegeItem[] GetUserPrivilegesByPhone(string phone);

        /// <summary>
        /// Every profile field defaults to null, so a caller passes only the fields it names.
        /// </summary>
        UserData UpdateUserData(
            string card,
            string newBirthDate = null,
            string newLastName = null,
            string newFirstName = null,
            string newMiddleName = null,
            Gender? newGender = null);

        UserData UpdateUserDataByPhone(
            string phone,
            string newBirthDate = null,
            string newLastName = null,
            string newFirstName = null,
            string newMiddleName = null,
            Gender? newGender = null);

        /// <summary>
        /// PaymentErrorEventHandler calls this with a phone and passes the guest's OriginUserId as
        /// card.
        /// </summary>
        bool TryAddTagsToUser(List<string> tagsToAdd, string phone = null, string card = null);
        bool TryRemoveTagsFromUser(List<string> tagsToRemove, string phone = null, string card = null);
        /// <summary>
        /// The operation service is optional here and null by default.
        /// </summary>
        bool EnsureGuestCreated(IOrder order, RegistrationType registrationType, IOperationService operationService = null);
        /// <summary>
        /// Start and cancel calls come in matching phone and card pairs.
        /// </summary>
        void StartCheckInByPhone(string phone);
        void StartCheckInByCard(string card);
        void CancelCheckInByPhone(string phone);
        void CancelCheckInByCard(string card);
    }
}
