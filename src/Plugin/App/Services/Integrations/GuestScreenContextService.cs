/*
 * Supplies loyalty data to a separate guest screen plugin through the POS operation service, both
 * on request and by push. `Register` exposes two external operations: one returns loyalty data for
 * an order id, and one returns a client's loyalty tags. `UpdateContext` pushes the same loyalty
 * data to that plugin's own operation, but only if that operation is registered.
 * `GetLoyaltyContext` asks the loyalty service for a calculation and combines its marketing
 * actions, points, discount and cached recommendations into one `LoyaltyData`. Two payment-screen
 * subscriptions made in the constructor keep `_currentBonus` in step with the bonus amount entered
 * on screen. `_bonusPaymentType` is only loaded inside `GetLoyaltyContext`, so the payment-screen
 * handlers do nothing before the first context collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Caching.Memory;
using Plugin.App.Extensions;
using Plugin.App.Interfaces;
using Plugin.App.Models.Configs;
using Plugin.App.Models.GuestScreen;
using Plugin.App.Models.SailPlay;
using Plugin.Sdk.Extensions;
using Plugin.Sdk.Extensions.Operations;
using Plugin.Sdk.Interfaces;
using Plugin.Sdk.Services;
using Clients.SailPlay.Enums;
using Clients.SailPlay.Interfaces;
using Clients.SailPlay.Models;
using Clients.SailPlay.Params;
using Clients.SailPlay.ResponceContent;
using LazyCache;
using RestSharp;
using Resto.Front.Api;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Brd;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.OperationContexts;
using Resto.Front.Api.UI;
using Serilog;
using ILogger = Serilog.ILogger;

namespace Plugin.App.Services.Integrations
{
    /// <summary>
    /// Собирает и передаёт данные лояльности в GuestScreenAI плагин через IOperationService
    /// </summary>
    public sealed class GuestScreenContextService : IGuestScreenContextService, IDisposable
    {
        /// <summary>
        /// Prefix of the per-order cache key under which joined recommended product ids are stored
        /// by `GetRecommendedProductIds`.
        /// </summary>
        private const string RecomendationsKey = "gs-recomendations";
        /// <summary>
        /// The service name is shared by all three operations below. `GetLoyaltyData` and
        /// `GetClientTags` are exposed by this class, while `UpdateContext` is only called, and
        /// only when another module has registered it.
        /// </summary>
        private const string OperationServiceName = "GuestScreenLoyalty";
        private const string GetLoyaltyDataOperationName = "GetLoyaltyData";
        private const string UpdateContextOperationName = "UpdateContext";
        private const string GetClientTagsOperationName = "GetClientTags";

        /// <summary>
        /// Set by `Register`, so these stay null until it runs; `Dispose` tolerates that with
        /// null-conditional calls.
        /// </summary>
        private IDisposable _getLoyaltyContextSubscription;
        private IDisposable _getClientLoyaltyTagsSubscription;
        /// <summary>
        /// Created in the constructor, so payment-screen events are tracked from construction until
        /// `Dispose`, even if `Register` is never called.
        /// </summary>
        private readonly IDisposable _paymentScreenUpdateSubscription;
        private readonly IDisposable _navigatingToPaymentScreenSubscription;
        private readonly RemoteConfigurationService<SailPlayPluginConfig> _configurationService;
        private readonly ISailPlayUserService _sailPlayUserService;
        private readonly IOrderUserService _orderUserService;
        private readonly INotificationService _notificationService;
        private readonly IOrderDiscountService _discountService;
        private readonly IGeneralConstantsService _generalConstantsService;
        private readonly ISafeExternalDataService _safeExternalDataService;
        private readonly IAssortmentService _assortmentService;
        private readonly ILoyaltySailPlayService _loyaltyService;
        private readonly IOperationService _operationService;
        private readonly IOrderPaymentService _paymentService;
        private readonly IUserClient _userClient;
        private readonly IAppCache _appCache;
        private readonly ILogger _logger;

        /// <summary>
        /// Refreshed at the start of every `GetLoyaltyContext` call. While it is null,
        /// `GetPaymentScreenBonus` returns null and `OnPaymentScreenUpdated` ignores events.
        /// </summary>
        private IPaymentType _bonusPaymentType;
        /// <summary>
        /// The bonus amount last seen on the payment screen. It is seeded with provisional points
        /// when navigating to the screen and then overwritten on each screen update.
        /// </summary>
        private decimal _currentBonus;

        public GuestScreenContextService(
            RemoteConfigurationService<SailPlayPluginConfig> configurationService,
            ISailPlayUserService sailPlayUserService,
            IOrderUserService orderUserService,
            IOrderDiscountService orderDiscountService,
            IGeneralConstantsService generalConstantsService,
            ISafeExternalDataService safeExternalDataService,
            INotificationService notificationService,
            IAssortmentService assortmentService,
            IOrderPaymentService paymentService,
            ILoyaltySailPlayService loyaltyService,
            IOperationService operationService,
            IUserClient userClient,
            IAppCache appCache,
            ILogger logger)
        {
            _notificationService = notificationService;
            _configurationService = configurationService;
            _sailPlayUserService = sailPlayUserService;
            _orderUserService = orderUserService;
            _discountService = orderDiscountService;
            _safeExternalDataService = safeExternalDataService;
            _generalConstantsService = generalConstantsService;
            _assortmentService = assortmentService;
            _loyaltyService = loyaltyService;
            _operationService = operationService;
            _paymentService = paymentService;
            _userClient = userClient;
            _appCache = appCache;
            _logger = logger;

            // These two handlers are the only writers of `_currentBonus`; the returned handles are
            // released in `Dispose`.
            _paymentScreenUpdateSubscription = _notificationService.PaymentScreenUpdated.Subscribe(OnPaymentScreenUpdated);
            _navigatingToPaymentScreenSubscription = _notificationService.NavigatingToPaymentScreen.Subscribe(OnNavigatingToPaymentScreen);
        }

        /// <summary>
        /// Must be called before the guest screen plugin can request data. Calling it again
        /// overwrites the stored handles without disposing the previous ones.
        /// </summary>
        public void Register()
        {
            _getLoyaltyContextSubscription = _operationService
                .RegisterExternalOperation<Guid, LoyaltyData>(
                    serviceName: OperationServiceName,
                    operationName: GetLoyaltyDataOperationName,
                    operationFunc: CollectLoyaltyData,
                    logger: _logger);

            _getClientLoyaltyTagsSubscription = _operationService
                .RegisterExternalOperation<Guid, string[]>(
                    serviceName: OperationServiceName,
                    operationName: GetClientTagsOperationName,
                    operationFunc: GetClientTags,
                    logger: _logger);
        }

        /// <summary>
        /// Only the client id from the tuple is used. Tags are looked up by the main phone if
        /// present, otherwise by card number. When the client is missing or has neither phone nor
        /// card, an empty array is returned rather than null.
        /// </summary>
        private string[] GetClientTags((Guid clientId, string, int, Guid) tuple)
        {
            var client = _operationService.TryGetClientById(tuple.clientId);
            if (client is null)
            {
                _logger.Information("[GuestScreen] GetClientTags: клиент {ClientId} не найден", tuple.clientId);
                return Array.Empty<string>();
            }

            // Only a phone flagged as main counts; a client with phones but no main phone falls
            // through to the card-number branch.
            var phoneValue = client.Phones?.FirstOrDefault(x => x.IsMain)?.Value;
            var cardNumber = client.CardNumber;
            var tags = Array.Empty<string>();

            if (!string.IsNullOrEmpty(phoneValue))
            {
                var loyaltyTags = _sailPlayUserService.GetTagsByPhone(phoneValue);
                // A null tag list from the user service becomes an empty array, so callers never
                // receive null from this method.
                tags = loyaltyTags?.Select(x => x.TagValue).ToArray() ?? Array.Empty<string>();
                _logger.Information("[GuestScreen] GetClientTags client={ClientId} by phone, count={Count}",
                    client.Id, tags.Length);
            }
            else if (!string.IsNullOrEmpty(cardNumber))
            {
                var loyaltyTags = _sailPlayUserService.GetTags(cardNumber);
                tags = loyaltyTags?.Select(x => x.TagValue).ToArray() ?? Array.Empty<string>();
                _logger.Information("[GuestScreen] GetClientTags client={ClientId} by card, count={Count}",
                    client.Id, tags.Length);
            }
            else
            {
                _logger.Information("[GuestScreen] GetClientTags client={ClientId}: нет phone/card на карточке — пустой набор тегов", client.Id);
            }

            return tags;
        }

        /// <summary>
        /// The order id may match no order. In that case `GetLoyaltyContext` receives null and
        /// returns only greeting promo images.
        /// </summary>
        private LoyaltyData CollectLoyaltyData((Guid guidOrderId, string guid, int number, Guid customerId) tuple)
        {
            var order = _operationService.TryGetOrderById(tuple.guidOrderId);
            return GetLoyaltyContext(order);
        }

        /// <summary>
        /// Pushes freshly collected data under the plugin license module id. If nobody registered
        /// the `UpdateContext` operation, nothing is collected or sent.
        /// </summary>
        public void UpdateContext(IOrder order)
        {
            if (_operationService.IsOperationRegistered(_generalConstantsService.PluginLicenseModuleId,
                OperationServiceName, UpdateContextOperationName))
            {
                _operationService.CallExternalOperation<LoyaltyData, object>(_generalConstantsService.PluginLicenseModuleId,
                    OperationServiceName, UpdateContextOperationName, GetLoyaltyContext(order), _logger);
            }
        }

        /// <summary>
        /// Returns null whenever collection is skipped or fails, so both callers must accept a null
        /// result.
        /// </summary>
        private LoyaltyData GetLoyaltyContext(IOrder order)
        {
            _bonusPaymentType = _paymentService.GetPointPaymentType();

            try
            {
                if (order == null)
                {
                    // Without an order only greeting images are offered. Data is returned only
                    // when at least one image exists, because `GetPromoImages` yields null for an
                    // empty list; note that the marketing actions are requested twice on this
                    // path.
                    return GetPromoImages() != null
                        ? new LoyaltyData
                        {
                            GreetingPromoImages = GetPromoImages()
                        }
                        : null;
                }

                // Подставляем актуальную сумму из экрана оплаты до расчёта.
                var preferredPoints = GetPaymentScreenBonus(order);
                // The preferred points (on-screen amount, pre-bill payment sum, or null) are
                // passed into the calculation so the spent bonus matches what the guest entered.
                var calcData = _loyaltyService.GetCalc(order, preferredPoints);

                // Re-reads the order by id after the calculation, so the values below come from
                // the latest stored order instead of the passed instance; a vanished order skips
                // collection.
                order = _operationService.TryGetOrderById(order.Id);

                if (calcData?.Status != ResponceStatus.Success || order == null)
                {
                    _logger.Information("[GuestScreen] Сбор значений был пропущен");
                    return null;
                }

                var userData = _orderUserService.GetUserData(order);

                // `ExternalLoyaltyBonusSpent` falls back to provisional points only when
                // `GetPaymentScreenBonus` returned null. A zero entered on screen is kept as zero.
                // The comment product's id, or `Guid.Empty` if it is not found, is listed as
                // ignored.
                var loyaltyData = new LoyaltyData
                {
                    Promotions = GetPromotions(calcData, userData),
                    IgnoredProductsIds = new List<Guid>
                    {
                        _assortmentService.GetProductByIdentifier(Constants.CommentProductArtickle)?.Id ?? Guid.Empty
                    },
                    ExternalLoyaltyBonusSpent = preferredPoints ?? _loyaltyService.GetProvisionalPoints(order),
                    Recomendations = GetRecomendations(calcData, order),
                    PromotionsAppliedNames = calcData.MarketingActionsApplied?.Select(x => x.Name)
                        .ToList(),
                    PromotionsApplied = calcData.MarketingActionsApplied?.Count ?? 0,
                    ClientPointsTotal = Convert.ToInt32(userData?.Points?.Confirmed ?? 0),
                    ExceptedDiscount = GetExpectedDiscount(order, calcData.Cart),
                    ClientPointsAvailable = calcData.Cart?.TotalDiscountPointsMaxForUser ?? 0,
                    OrderPointsEarned = Convert.ToInt32(calcData.Cart?.TotalPoints ?? 0),
                    BonusSpendEnabled = _configurationService.Get().IsBonusesUse,
                    LoyaltyEnabled = true,
                    BonusEarnEnabled = true
                };

                _logger.Information("[GuestScreen] Успешно собраны значения лояльности.");

                return loyaltyData;
            }
            catch (Exception ex)
            {
                // Any exception during collection is logged as a warning and turned into a null
                // result, so callers never see it thrown.
                _logger.WithoutSentry().Warning(
                    "[GuestScreen] Заказ {Num}:{Id}. Не удалось собрать данные для гостевого экрана: {ErMsg}",
                    order?.Number, order?.Id, ex.Message);

                return null;
            }
        }

        /// <summary>
        /// Keeps applied actions that carry an `all_guests` attribute and have `Show` equal to "1".
        /// Actions with `all_guests` "0" are sorted first. Those actions are dropped when there is
        /// no user data, and any action without an `Image` is dropped.
        /// </summary>
        private List<Promotion> GetPromotions(CalcData calc, UserData userData)
        {
            var promotions = new List<Promotion>();

            if (calc is null)
                return promotions;

            // Example: A has all_guests 1 and B has all_guests 0, both shown with images. The sort
            // puts B before A, since true sorts first in descending order. With userData null,
            // only A becomes a promotion.
            calc.MarketingActionsApplied?
                .Where(x =>
                {
                    return x.Attributes is not null && x.Attributes.TryGetValue("all_guests", out var all_guests)
                           && x.Attributes.TryGetValue("Show", out var shown)
                           && shown == "1";
                })
                .OrderByDescending(x => x.Attributes["all_guests"] == "0")
                .ToList()
                .ForEach(x =>
                {
                    //Акции, отображаемые только новым гостям
                    if (userData is null && x.Attributes["all_guests"] == "0")
                        return;

                    // A missing `Subtitle` becomes an empty name, and a missing or blank `Type`
                    // gives an empty tag list instead of a list holding null.
                    x.Attributes.TryGetValue("Image", out var image);
                    x.Attributes.TryGetValue("Subtitle", out var subtitle);
                    x.Attributes.TryGetValue("Type", out var type);

                    if (string.IsNullOrWhiteSpace(image))
                        return;

                    promotions.Add(new Promotion()
                    {
                        ImageUrl = image,
                        Name = subtitle ?? string.Empty,
                        Price = 0,
                        Tags = string.IsNullOrWhiteSpace(type) ? new List<string>() : new List<string>()
                        {
                            type
                        }
                    });
                });

            return promotions;
        }

        /// <summary>
        /// Collects images of actions shown to all guests (`all_guests` "1" and `Show` "1"). It
        /// returns null instead of an empty list, so callers can test for null alone.
        /// </summary>
        private List<string> GetPromoImages()
        {
            var mktActions = _userClient.GetMarketingActions();
            var promoImages = new List<string>();

            if (mktActions is not null && mktActions.Data?.Status == ResponceStatus.Success)
            {
                mktActions.Data.MarketingActionItems?
                    .Where(x =>
                    {
                        return
                            x.Attributes is not null && x.Attributes.TryGetValue("all_guests", out var all_guests)
                            && all_guests == "1"
                            && x.Attributes.TryGetValue("Show", out var shown) && shown == "1";
                    })
                    .ToList()
                    .ForEach(x =>
                    {
                        x.Attributes.TryGetValue("Image", out var image);
                        if (!string.IsNullOrEmpty(image))
                        {
                            promoImages.Add(image);
                        }
                    });
            }

            if (!promoImages.Any()) return null;
            return promoImages;
        }

        /// <summary>
        /// Берёт бонусы, введённые гостем на экране оплаты.
        /// </summary>
        private decimal? GetPaymentScreenBonus(IOrder order)
        {
            // Null means no preference, and the caller then uses provisional points.
            if (_bonusPaymentType is null)
                return null;

            //Если открыт экран оплаты, то берём сумму из экрана
            if (_appCache.Get<string>(Constants.IikoCurrentScreenKey) == "IOrderPayScreen".Substring(1))
            {
                // The cached current-screen name is compared with "OrderPayScreen" (the literal
                // minus its first letter). While that screen is open, the amount tracked from
                // screen events wins.
                return _currentBonus;
            }

            //Если заказ закрывается или закрыт, берем сумму из презапрос-платежа
            if (order.IsClosing(_safeExternalDataService) || order.Status == OrderStatus.Bill)
            {
                // For a closing or billed order, the sum of the first payment whose type matches
                // the bonus payment type is used. If there is no such payment, the result is null.
                return order?.Payments?.FirstOrDefault(p => p.Type.Id == _bonusPaymentType.Id)?.Sum;
            }

            return null;
        }

        private void OnPaymentScreenUpdated((IPaymentScreenUpdatedContext args, IViewManager viewManager) tuple)
        {
            if (_bonusPaymentType is null)
                return;

            // When no bonus payment is on screen the amount becomes 0. A cleared bonus therefore
            // counts as zero spent, not as an unknown amount.
            _currentBonus = tuple.args.Payments.FirstOrDefault(x => x.Type.Id == _bonusPaymentType.Id)?.Sum ?? 0;
        }

        private void OnNavigatingToPaymentScreen((IOrder order, IPointOfSale pointOfSale, IOperationService operationService, IViewManager viewManager, INavigatingToPaymentScreenOperationContext context) tuple)
        {
            // Seeds the on-screen amount before any payment-screen update arrives, so the first
            // context built on that screen already has a value.
            _currentBonus = _loyaltyService.GetProvisionalPoints(tuple.order);
        }
        
        /// <summary>
        /// A loyalty discount is only estimated when the order has no discount yet. Otherwise 0 is
        /// returned so an existing discount is not counted twice.
        /// </summary>
        private decimal GetExpectedDiscount(IOrder order, CartData cart)
        {
            var result = 0m;

            if (_discountService.GetOrderDiscount(order) == 0m)
                result = _discountService.GetSailPlayDiscount(order, cart);

            return result;
        }

        private string GetRecommendedProductIds(CalcData calcData, IOrder order)
        {
            // The key combines the order id with the first customer id, or `Guid.Empty` when there
            // is none. A change of customer therefore yields a fresh entry.
            var cacheKey = $"{RecomendationsKey}-{order.Id}-{order.CustomerIds.FirstOrDefault()}";
            try
            {
                // A non-empty result is cached for 120 seconds. An empty one expires at once, so
                // the next call recalculates instead of reusing "no recommendations". Within those
                // 120 seconds, changed calculation data is ignored.
                return _appCache.GetOrAdd(cacheKey, entry =>
                {
                    // Flattens the reward SKUs of possible actions, maps each to a product and
                    // drops unknown SKUs. Product ids are joined with commas, for example
                    // "id1,id2", or an empty string when nothing matches.
                    string recommendedProductIds = string.Join(",", (calcData.PossibleMarketingActions
                        ?.SelectMany(s => s.Rewards ?? Enumerable.Empty<Reward>())
                        .SelectMany(s => s.Skus)
                        .ToArray() ?? Enumerable.Empty<string>())
                        .Select(sku => _assortmentService.GetProductByIdentifier(sku))
                        .Where(prod => prod != null)
                        .Select(prod => prod.Id));

                    if (!string.IsNullOrEmpty(recommendedProductIds))
                    {
                        entry.AbsoluteExpiration = DateTimeOffset.Now.AddSeconds(120);
                        return recommendedProductIds;
                    }
                    else
                    {
                        entry.AbsoluteExpiration = DateTimeOffset.Now.AddSeconds(0);
                        return recommendedProductIds;
                    }
                });
            }
            catch (Exception ex)
            {
                // Errors from building or caching the list are logged and yield an empty string,
                // so `GetRecomendations` simply produces no items.
                _logger.Error(ex, ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Parses the cached comma-joined ids back into Guids and silently discards unparsable
        /// parts. Each id is resolved to a name and price; ids with no product are skipped.
        /// </summary>
        private List<Recomendation> GetRecomendations(CalcData calcData, IOrder order)
        {
            try
            {
                var recomendationsNames = new List<Recomendation>();
                string recomendations = GetRecommendedProductIds(calcData, order);

                _logger.Debug("[GetRecomendations] Raw recomendations string: '" + recomendations + "'");

                if (!string.IsNullOrWhiteSpace(recomendations))
                {
                    var recommendedProductIds = recomendations.Split(',')
                        .Select(x => Guid.TryParse(x, out var guid) ? guid : Guid.Empty)
                        .Where(id => id != Guid.Empty)
                        .ToList();

                    _logger.Debug($"[GetRecomendations] Parsed {recommendedProductIds.Count} valid GUID(s): {string.Join(", ", recommendedProductIds)}");

                    foreach (var productId in recommendedProductIds)
                    {
                        // Products are looked up through the operation service here, while ids
                        // were produced from the assortment service, so an id can resolve in one
                        // and not the other.
                        var product = _operationService.GetProductById(productId);
                        if (product is not null)
                        {
                            recomendationsNames.Add(new Recomendation()
                            {
                                Name = product.Name,
                                Price = product.Price
                            });
                            _logger.Debug($"[GetRecomendations] Added recommendation: {product.Name} ({product.Price:C})");
                        }
                        else
                        {
                            _logger.Debug($"[GetRecomendations] Product not found for ID: {productId}");
                        }
                    }
                }

                return recomendationsNames;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "При получении рекомендаций для гостевого экрана возникла ошибка");
                return new List<Recomendation>();
            }
        }

        /// <summary>
        /// Releases all four handles. The two operation handles are null if `Register` was never
        /// called, which the null-conditional calls allow for.
        /// </summary>
        public void Dispose()
        {
            _paymentScreenUpdateSubscription?.Dispose();
            _navigatingToPaymentScreenSubscription?.Dispose();
            _getLoyaltyContextSubscription?.Dispose();
            _getClientLoyaltyTagsSubscription?.Dispose();
        }
    }
}
