/*
 * Reads and updates SailPlay guests through the user client, addressing each guest by card (under
 * the OriginUserId key) or by phone. Reads go through Get, which returns the response data only on
 * Success. Otherwise Get logs a warning and returns null. Tags and gifts come from a single Get
 * call, so a guest who is not found yields empty lists rather than null. Updates and tag additions
 * likewise return a result only when SailPlay reports Success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Clients.SailPlay.Enums;
using Clients.SailPlay.Interfaces;
using Clients.SailPlay.Models;
using Clients.SailPlay.Params;
using Plugin.App.Enums;
using Plugin.App.Interfaces;
using Plugin.App.Models.SailPlay;
using Plugin.Sdk.Extensions;
using Plugin.Sdk.Interfaces;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Serilog;

namespace Plugin.App.Services.SailPlay;

/// <summary>
/// Гости SailPlay: данные, теги, подарки
/// </summary>
public class SailPlayUserService : ISailPlayUserService
{
    private readonly IUserClient _userClient;
    private readonly IAssortmentService _assortmentService;
    private readonly ILogger _logger;

    public SailPlayUserService(IUserClient userClient, IAssortmentService assortmentService, ILogger logger)
    {
        _userClient = userClient;
        _assortmentService = assortmentService;
        _logger = logger;
    }

    /// <summary>
    /// Builds the identifier for card-based calls: the card string is sent as the value under
    /// UserIdParam.OriginUserId.
    /// </summary>
    private static KeyValuePair<UserIdParam, object> ByCard(string card) => new(UserIdParam.OriginUserId, card);

    /// <summary>
    /// The phone is passed exactly as given, with no normalization in this class.
    /// </summary>
    private static KeyValuePair<UserIdParam, object> ByPhone(string phone) => new(UserIdParam.Phone, phone);

    /// <summary>Гость; null, если SailPlay его не нашёл</summary>
    private UserData Get(KeyValuePair<UserIdParam, object> userId)
    {
        // A null response, null data and a non-Success status all lead to the warning below and a
        // null result.
        var data = _userClient.GetUserInfo(userId)?.Data;
        if (data?.Status == ResponceStatus.Success)
        {
            return data;
        }

        _logger.WithoutSentry().Warning("[SailPlay] Гость {Key}={Value} не получен: {Message}", userId.Key, userId.Value, data?.Message);
        return null;
    }

    private UserData Update(KeyValuePair<UserIdParam, object> userId, string birthDate, string lastName, string firstName,
        string middleName, Gender? gender)
    {
        // Only the passed fields are filled in the change model. Fields the caller leaves out stay
        // null in what is sent to SailPlay.
        var changes = new UserData { BirthDate = birthDate, LastName = lastName, FirstName = firstName, MiddleName = middleName, Sex = gender };
        // The response data is returned only on Success. On any other outcome the warning below is
        // logged and null is returned.
        var data = _userClient.UpdateUser(userId, changes)?.Data;
        if (data?.Status == ResponceStatus.Success)
        {
            _logger.Information("[SailPlay] Данные гостя {Key}={Value} обновлены", userId.Key, userId.Value);
            return data;
        }

        _logger.WithoutSentry().Warning("[SailPlay] Данные гостя {Key}={Value} не обновлены: {Message}", userId.Key, userId.Value, data?.Message);
        return null;
    }

    /// <summary>
    /// With a null tags filter, every guest tag is returned. With a filter, only guest tags whose
    /// value appears in it are kept. Example: guest tags [vip, new] with filter [vip] give [vip];
    /// an empty filter gives nothing. A null guest gives an empty list.
    /// </summary>
    private static List<TagModel> Tags(UserData user, List<TagModel> tags) =>
        (user?.Tags ?? new List<string>())
        .Where(t => tags == null || tags.Any(x => x.TagValue == t))
        .Select(t => new TagModel { TagValue = t })
        .ToList();

    /// <summary>
    /// Each gift sku is looked up in the terminal's assortment, and skus with no product are
    /// dropped. The name and price come from the terminal product, while Sku keeps the value
    /// SailPlay sent.
    /// </summary>
    private List<AttributeDishItem> Gifts(UserData user) =>
        (user?.GiftSkus ?? new List<string>())
        .Select(sku => (Sku: sku, Product: _assortmentService.GetProductByIdentifier(sku)))
        .Where(x => x.Product != null)
        .Select(x => new AttributeDishItem { Sku = x.Sku, ProductId = x.Product.Id, Name = x.Product.Name, Price = x.Product.Price })
        .ToList();

    /// <summary>
    /// Card lookup through Get. Returns null when SailPlay does not return the guest with Success.
    /// </summary>
    public UserData GetUserData(string card, int timeout = 10, int history = 1) => Get(ByCard(card));

    /// <summary>
    /// Phone lookup through Get, with the same null result on failure as the card lookup.
    /// </summary>
    public UserData GetUserDataByPhone(string phone, int timeout = 10, int history = 1) => Get(ByPhone(phone));

    /// <summary>Теги гостя по карте (если задан tags — только из их числа)</summary>
    public List<TagModel> GetTags(string card, List<TagModel> tags = null) => Tags(Get(ByCard(card)), tags);

    /// <summary>Теги гостя по телефону (если задан tags — только из их числа)</summary>
    public List<TagModel> GetTagsByPhone(string phone, List<TagModel> tags = null) => Tags(Get(ByPhone(phone)), tags);

    /// <summary>Подарки гостя по карте, найденные в номенклатуре</summary>
    public List<AttributeDishItem> GetBonusProducts(string card) => Gifts(Get(ByCard(card)));

    /// <summary>Подарки гостя по телефону, найденные в номенклатуре</summary>
    public List<AttributeDishItem> GetBonusProductsByPhone(string phone) => Gifts(Get(ByPhone(phone)));

    /// <summary>
    /// Updates the guest addressed by card and returns the data SailPlay sends back, or null on
    /// failure.
    /// </summary>
    public UserData UpdateUserData(string card, string newBirthDate = null, string newLastName = null, string newFirstName = null,
        string newMiddleName = null, Gender? newGender = null) =>
        Update(ByCard(card), newBirthDate, newLastName, newFirstName, newMiddleName, newGender);

    /// <summary>
    /// The same update as UpdateUserData, but the guest is addressed by phone.
    /// </summary>
    public UserData UpdateUserDataByPhone(string phone, string newBirthDate = null, string newLastName = null, string newFirstName = null,
        string newMiddleName = null, Gender? newGender = null) =>
        Update(ByPhone(phone), newBirthDate, newLastName, newFirstName, newMiddleName, newGender);

    /// <summary>Добавляет теги гостю по телефону, иначе по карте</summary>
    public bool TryAddTagsToUser(List<string> tagsToAdd, string phone = null, string card = null)
    {
        // A null or empty tag list, or no phone and no card, returns false without any request.
        if (tagsToAdd == null || tagsToAdd.Count == 0 || (string.IsNullOrWhiteSpace(phone) && string.IsNullOrWhiteSpace(card)))
        {
            return false;
        }

        // The phone takes precedence: when both are given, the guest is addressed by phone and the
        // card is not used.
        var userId = string.IsNullOrWhiteSpace(phone) ? ByCard(card) : ByPhone(phone);
        // Only a Success status counts as added. Any other result, including a null response, logs
        // a warning and returns false.
        var data = _userClient.AddTags(userId, tagsToAdd)?.Data;
        if (data?.Status == ResponceStatus.Success)
        {
            _logger.Information("[SailPlay] Гостю {Key}={Value} добавлены теги {Tags}", userId.Key, userId.Value, tagsToAdd);
            return true;
        }

        _logger.WithoutSentry().Warning("[SailPlay] Теги {Tags} гостю {Key}={Value} не добавлены: {Message}", tagsToAdd, userId.Key, userId.Value, data?.Message);
        return false;
    }

    public UserData CreateGuest(string phone, string card, RegistrationType registrationType) => throw new NotSupportedException();
    public UserData CreateNewCard(string phone, string newCard, RegistrationType registrationType) => throw new NotSupportedException();
    public ActionsBalance GetActionsBalance(string card) => throw new NotSupportedException();
    public ActionsBalance GetActionsBalanceByPhone(string phone) => throw new NotSupportedException();
    public List<AttributeDishItem> GetFavoriteProducts(string card) => throw new NotSupportedException();
    public List<AttributeDishItem> GetFavoriteProductsByPhone(string phone) => throw new NotSupportedException();
    public OrderHistoryRow[] GetOrdersHistory(string card) => throw new NotSupportedException();
    public OrderHistoryRow[] GetOrdersHistory(UserData user) => throw new NotSupportedException();
    public OrderHistoryRow[] GetOrdersHistoryByPhone(string phone) => throw new NotSupportedException();
    public PointsHistoryRow[] GetPointsHistory(string card) => throw new NotSupportedException();
    public PointsHistoryRow[] GetPointsHistory(UserData user) => throw new NotSupportedException();
    public PointsHistoryRow[] GetPointsHistoryByPhone(string phone) => throw new NotSupportedException();
    public MarketingAction[] GetPersonalActions(UserData user) => throw new NotSupportedException();
    public MarketingAction[] GetPersonalActions(string card) => throw new NotSupportedException();
    public MarketingAction[] GetPersonalActionsByPhone(string phone) => throw new NotSupportedException();
    public List<AttributeDishItem> GetRecommendationProducts(string card) => throw new NotSupportedException();
    public List<AttributeDishItem> GetRecommendationProductsByPhone(string phone) => throw new NotSupportedException();
    public List<TagModel> GetCategoryTags(TagCategoryName categoryName, bool refreshCache = false) => throw new NotSupportedException();
    public UserPrivilegeItem[] GetUserPrivileges(string card) => throw new NotSupportedException();
    public UserPrivilegeItem[] GetUserPrivilegesByPhone(string phone) => throw new NotSupportedException();
    public bool TryRemoveTagsFromUser(List<string> tagsToRemove, string phone = null, string card = null) => throw new NotSupportedException();
    public bool EnsureGuestCreated(IOrder order, RegistrationType registrationType, IOperationService operationService = null) => throw new NotSupportedException();
    public void StartCheckInByPhone(string phone) => throw new NotSupportedException();
    public void StartCheckInByCard(string card) => throw new NotSupportedException();
    public void CancelCheckInByPhone(string phone) => throw new NotSupportedException();
    public void CancelCheckInByCard(string card) => throw new NotSupportedException();
}
