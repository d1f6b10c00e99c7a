/*
 * Copies the cart of a SailPlay purchase into an open iiko front order. DuplicateSailPlayOrder
 * fetches the purchase and checks that it has positions and that the order has not reached the
 * bill stage. It can clear the order's existing items after asking the user, then turns each cart
 * position into a SailPlayItem whose iiko product is looked up by SKU. AddProductPositions drops
 * unresolved or stop-listed items, then adds root products with their modifiers, then standalone
 * modifiers, then compound items, each through calls wrapped in RetryIfEntityModified. Positions
 * that fail are gathered as text lines and shown to the user in one notification at the end.
 */
using Clients.SailPlay.Enums;
using Clients.SailPlay.Interfaces;
using Clients.SailPlay.Models;
using Clients.SailPlay.ResponceContent;
using Plugin.App.Interfaces;
using Plugin.Sdk.Extensions;
using Plugin.Sdk.Interfaces;
using Plugin.Sdk.Wpf.Interfaces;
using Polly;
using Resto.Front.Api;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Editors;
using Resto.Front.Api.Editors.Stubs;
using Resto.Front.Api.Exceptions;
using Resto.Front.Api.UI;
using RestSharp;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Plugin.App.Services.SailPlay
{
    public class SailPlayOrderDuplicateService : ISailPlayOrderDuplicateService
    {
        private readonly IDialogService _dialogService;
        private readonly IOperationService _operationService;
        private readonly IPurchaseClient _purchaseClient;
        private readonly IAssortmentService _assortmentService;
        /// <summary>
        /// Passed to every SubmitChanges and direct operation call, so all order edits run under
        /// these credentials.
        /// </summary>
        private readonly ICredentials _credentials;
        private readonly ILogger _logger;

        public SailPlayOrderDuplicateService(IOperationService operationService,
            IDialogService dialogService,
            IPurchaseClient purchaseClient,
            IAssortmentService assortmentService,
            ICredentials credentials,
            ILogger logger)
        {
            _operationService = operationService;
            _dialogService = dialogService;
            _purchaseClient = purchaseClient;
            _assortmentService = assortmentService;
            _credentials = credentials;
            _logger = logger;
        }

        /// <summary>
        /// When operationService is null the injected instance is used, so a caller can supply the
        /// one from its own context. Any outcome ends in a user message or a log entry; the outer
        /// catch only logs, so no exception leaves this method.
        /// </summary>
        public void DuplicateSailPlayOrder(IOrder order, string spOrderNum, IOperationService operationService = null, IViewManager viewManager = null)
        {
            try
            {
                _logger.Information("Начал работу метод дублирования заказа из СП с номером {Num}. Текущий заказ {Num}:{Id}", spOrderNum, order?.Number, order?.Id);

                if (operationService is null)
                    operationService = _operationService;

                // GetPurchase returns null for any response that is not a success, warnings
                // included, so all those cases end here.
                var spOrder = GetPurchase(spOrderNum);

                if (spOrder is null)
                {
                    operationService.AddWarningMessage("Не удалось найти заказ в системе SailPlay");
                    _logger.WithoutSentry().Warning("Не удалось найти заказ {Num} в системе SailPlay. Дублирование отменено", spOrderNum);
                    return;
                }

                // Each null-conditional step makes a missing cart or position list count as zero
                // positions.
                if ((spOrder.Cart?.Cart?.Positions?.Count ?? 0) <= 0)
                {
                    operationService.AddWarningMessage("Заказ не содержал блюд в системе SailPlay");
                    _logger.WithoutSentry().Warning("Заказ {Num} не содержал блюд в системе SailPlay. Дублирование отменено", spOrderNum);
                    return;
                }

                // Enum comparison: Bill and every status with a higher value are refused.
                if (order.Status >= OrderStatus.Bill)
                {
                    operationService.AddWarningMessage("Нельзя продублировать блюдо для заказа в пречеке");
                    _logger.WithoutSentry().Warning("Заказ {Num} не содержал блюд в системе SailPlay. Дублирование отменено", spOrderNum);
                    return;
                }

                // With a null Items collection the lifted comparison is false, so no prompt is
                // shown.
                if (order.Items?.Count > 0)
                {
                    if (_dialogService.ShowYesNo("Повторение заказа из SailPlay", "Заказ уже имеет позиции, удалить их?", "ДА", "НЕТ"))
                    {
                        _logger.Information("Позиции заказа {Num}:{Id} будут удалены.", order.Number, order.Id);
                        // Each attempt reads the order again and opens a fresh session, so a retry
                        // after EntityModifiedException deletes from the current revision. The
                        // reassignment of order also makes later steps start from the refreshed
                        // object.
                        RetryIfEntityModified(() =>
                        {
                            var editSession = operationService.CreateEditSession();
                            order = operationService.GetOrderById(order.Id);
                            foreach (var item in order.Items)
                            {
                                editSession.DeleteOrderItem(order, item);
                            }
                            operationService.SubmitChanges(editSession, _credentials);
                        }, 5);
                    }
                    else
                    {
                        // Answering no keeps the existing items, and the SailPlay positions are
                        // appended to them.
                        _logger.Information("Заказ будет дублирован к текущим позициям.", order.Number, order.Id);
                    }
                }

                // Positions whose SKU finds no iiko product are kept with a null IikoProduct;
                // AddProductPositions filters and reports them.
                var purchaseItems = spOrder.Cart.Cart.Positions
                    .Select(SailPlayItemConvert)
                    .ToList();

                if (purchaseItems == null)
                {
                    _logger.WithoutSentry().Warning("Все продукты дублируемого из СП заказа {Num} не удалось найти в коменлатуре Iiko", spOrderNum);
                    return;
                }

                // Failures while adding positions show an error to the user here; the outer catch
                // would only log them.
                try
                {
                    AddProductPositions(operationService, purchaseItems, order);
                }
                catch (Exception ex)
                {
                    _logger.WithoutSentry().Error(ex, "Не удалось корректно продублировать заказ сайлплея {Num}. Ошибка: {ErMsg}", spOrderNum, ex.Message);
                    operationService.AddErrorMessage("Не удалось продублировать заказ из SailPlay");
                    return;
                }

                operationService.AddWarningMessage("Позиции заказа обновятся при возврате в окно редактирования заказа");
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Не удалось корректно продублировать заказ сайлплея {Num}. Текущий заказ {Num}:{Id} Ошибка: {ErMsg}", spOrderNum, order?.Number, order?.Id, ex.Message);
            }
        }

        /// <summary>
        /// All new items go to the order's first guest. The passed list is changed in place by
        /// RemoveAll. Root products, standalone modifiers and compound groups are handled in
        /// separate passes, and a failure in one item or group is recorded without stopping the
        /// others.
        /// </summary>
        public void AddProductPositions(IOperationService operationService, List<SailPlayItem> sailPlayItems, IOrder order)
        {
            _logger.Information("Начал работу метод добавления позиций в заказе {Num}:{Id}. Сформированная для дублирования модель: {Items}", order.Number, order.Id, sailPlayItems.Select(x => $"SailPlay ID: {x.Num}, Iiko Product: [{x.IikoProduct?.Number}] {x.IikoProduct.Name}"));

            var failedItems = new List<string>();

            // First throws if the order has no guests; that exception reaches the caller's catch.
            var currentGuest = order.Guests.First();

            // Removed entries are written to failedItems with a reason, so every later pass can
            // rely on IikoProduct being set. The stop-list check uses the product's default size
            // when it has a scale, otherwise null.
            sailPlayItems.RemoveAll(spItem =>
            {
                if (spItem.IikoProduct is null)
                {
                    LogFailedItem(null, "NotFoundInIiko", spItem, failedItems, "не найден в номенклатуре Iiko");
                    return true;
                }

                if (operationService.IsStopListProductSellingRestricted(spItem.IikoProduct, spItem.IikoProduct.Scale?.DefaultSize))
                {
                    LogFailedItem(null, "StopListProduct", spItem, failedItems, "стоп-лист");
                    return true;
                }

                return false;
            });

            // A root product has no parent and is not a modifier. It and its attached modifiers go
            // into one session, so they are submitted together or not at all.
            foreach (var spItem in sailPlayItems.Where(item => item.IsRootProduct))
            {
                // Declared outside the retry so that, on failure, each modifier tried for this
                // product can be reported alongside it.
                var modifierNums = new List<string>();
                try
                {
                    RetryIfEntityModified(() =>
                    {
                        // Re-reading inside the lambda gives each retry the latest order revision.
                        order = operationService.GetOrderById(order.Id);

                        var editSession = operationService.CreateEditSession();
                        var newOrderProductItemStub = editSession.AddOrderProductItem(Guid.NewGuid(),
                            spItem.Amount,
                            spItem.IikoProduct,
                            order,
                            currentGuest,
                            spItem.IikoProduct.Scale?.DefaultSize);

                        foreach (var orderModifierItem in sailPlayItems.Where(item => item.IsModifierPosition && item.ParentNum == spItem.Num))
                        {
                            modifierNums.Add(orderModifierItem.Num);
                            // The modifier amount is rounded up to a whole number: 1.2 becomes 2
                            // and 2.0 stays 2. The group comes from the parent product's group
                            // modifiers and is null when none contains this product.
                            editSession.AddOrderModifierItem((int)Math.Ceiling(orderModifierItem.Amount), orderModifierItem.IikoProduct, TryGetProductGroup(sailPlayItems, orderModifierItem), order, newOrderProductItemStub);
                        }

                        operationService.SubmitChanges(editSession, _credentials);
                    });
                }
                catch (Exception ex)
                {
                    LogFailedItem(ex, "IOrderProductItem", spItem, failedItems);
                    foreach (var modNum in modifierNums)
                    {
                        LogFailedItem(ex, "IOrderModifierItem", sailPlayItems.FirstOrDefault(x => x.Num == modNum), failedItems);
                    }
                }
            }

            // A modifier with no parent cannot be attached to anything, so it is added as an
            // ordinary product item straight through the operation service.
            foreach (var spItem in sailPlayItems.Where(item => item.IsStandaloneModifier))
            {
                try
                {
                    RetryIfEntityModified(() =>
                    {
                        order = operationService.GetOrderById(order.Id);
                        operationService.AddOrderProductItem(Guid.NewGuid(), spItem.Amount, spItem.IikoProduct, order, currentGuest, spItem.IikoProduct.Scale?.DefaultSize, _credentials);
                    });
                }
                catch (Exception ex)
                {
                    LogFailedItem(ex, "Модификатор IOrderModifierItem для IOrderProductItem", spItem, failedItems);
                }
            }

            // Non-modifier items that share a ParentNum form one compound item; the key is that
            // shared parent number.
            foreach (var compoundGroup in sailPlayItems.Where(item => item.IsCompoundComponent).GroupBy(item => item.ParentNum))
            {
                var compoundRootNum = compoundGroup.Key;
                var components = compoundGroup.ToList();
                // Item ids captured before the compound item is added let the loop below pick out
                // the newly created one.
                var existingItemIds = operationService.GetOrderById(order.Id).Items.Select(x => x.Id).ToList();

                try
                {
                    RetryIfEntityModified(() =>
                    {
                        order = operationService.GetOrderById(order.Id);

                        var editSession = operationService.CreateEditSession();
                        AddCompoundGroup(editSession,
                            order,
                            currentGuest,
                            compoundRootNum,
                            components,
                            sailPlayItems);

                        operationService.SubmitChanges(editSession, _credentials);

                    });

                    // The compound stub is added without an amount, so the amount is set
                    // afterwards. Up to three passes re-read the order and look for a new compound
                    // item whose primary component's product matches a group member. A match sets
                    // j to i, which ends the loop. Passes that find nothing simply repeat.
                    for (int i = 3, j = 0; j < i; j++)
                    {
                        order = operationService.GetOrderById(order.Id);
                        var baseOrderItem = order.Items.FirstOrDefault(x =>
                        {
                            var item = x as IOrderCompoundItem;
                            // Matching is by product Number, and only items absent from the
                            // earlier snapshot count.
                            return item != null && !existingItemIds.Contains(item.Id) && compoundGroup.Any(a => a.IikoProduct.Number == item.PrimaryComponent.Product.Number);
                        });
                        foreach (var item in order.Items)
                        {
                            var compoundItem = item as IOrderCompoundItem;
                            if (compoundItem != null)
                            {
                                var primarySailPlayItem = compoundGroup.FirstOrDefault(x => x.IikoProduct.Number == compoundItem.PrimaryComponent.Product.Number);
                                // Only the item picked as baseOrderItem whose primary product Id
                                // also equals the SailPlay item's product gets its amount changed.
                                if (primarySailPlayItem != null && compoundItem.PrimaryComponent.Product.Id == primarySailPlayItem.IikoProduct.Id && compoundItem.Id == baseOrderItem?.Id)
                                {
                                    j = i;
                                    IOrderCookingItem cookingItem = baseOrderItem as IOrderCompoundItem;
                                    if (cookingItem != null)
                                    {
                                        RetryIfEntityModified(() =>
                                        {
                                            order = operationService.GetOrderById(order.Id);
                                            // The compound item takes the quantity of the matched
                                            // SailPlay component.
                                            operationService.ChangeOrderCookingItemAmount(primarySailPlayItem.Amount, cookingItem, order, _credentials);
                                        });
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failed group is reported under its first component.
                    LogFailedItem(ex, "IOrderCompoundItem", components.FirstOrDefault(), failedItems);
                }
            }

            // The notification appears only when at least one position failed.
            if (failedItems.Count > 0)
                ShowFailedProducts(failedItems);
        }

        private void ShowFailedProducts(List<string> failedProducts)
        {
            // One line per failed position, joined with newlines.
            _dialogService.ShowNotification("Не удалось добавить следующие позиции", string.Join("\n", failedProducts), "ПРОДОЛЖИТЬ");
        }

        /// <summary>
        /// Searches the parent product's group modifiers for one whose items contain the modifier's
        /// product Id. Returns that group, or null when none matches.
        /// </summary>
        private IProductGroup TryGetModifierProductGroup(SailPlayItem parentItem, SailPlayItem spItem)
        {
            var foundModifier = parentItem.IikoProduct.GetGroupModifiers().FirstOrDefault(x => x.Items.Any(item => item.Product.Id == spItem.IikoProduct.Id));
            return foundModifier?.ProductGroup;
        }

        /// <summary>
        /// The parent is the first item whose Num equals this item's ParentNum.
        /// </summary>
        private IProductGroup TryGetProductGroup(List<SailPlayItem> sailPlayItems, SailPlayItem spItem)
        {
            var parentItem = sailPlayItems.FirstOrDefault(x => x.Num == spItem.ParentNum);
            return TryGetModifierProductGroup(parentItem, spItem);
        }

        /// <summary>
        /// Compound-level modifiers share the compound's ParentNum, so the parent used for the
        /// group lookup is the first non-modifier sibling with that same ParentNum.
        /// </summary>
        private IProductGroup TryGetCompoundProductGroup(List<SailPlayItem> sailPlayItems, SailPlayItem spItem)
        {
            var parentItem = sailPlayItems.FirstOrDefault(x => x.IsModifierPosition == false && x.ParentNum == spItem.ParentNum);
            return TryGetModifierProductGroup(parentItem, spItem);
        }

        /// <summary>
        /// Adds a user-facing line, "[number] name", or the SailPlay cart id when no iiko product
        /// is known, with " - comment" appended if given. Then logs the exception, which may be
        /// null.
        /// </summary>
        private void LogFailedItem(Exception ex, string itemType, SailPlayItem product, List<string> failedItems, string comment = null)
        {
            if (product?.IikoProduct is null)
            {
                _logger.Error(ex, "Не удалось добавить {ItemType} в заказ из-за ошибки. Num: {Num}", itemType, product?.Num);
                failedItems.Add($"Id в корзине SailPlay: {product.Num}" + (comment is null ? String.Empty : " - " + comment));
                return;
            }
            failedItems.Add($"[{product.IikoProduct.Number}] {product.IikoProduct.Name}" + (comment is null ? String.Empty : " - " + comment));
            _logger.Error(ex, "Не удалось добавить {ItemType} в заказ из-за ошибки. ProductNumber: {ProductNumber}, ProductName: {ProductName}", itemType, product.IikoProduct.Number, product.IikoProduct.Name);
        }

        /// <summary>
        /// Builds one compound item in the given session without submitting it. The first component
        /// with a product becomes primary, and the first other component becomes secondary. The
        /// modifiers of each component and of the compound itself are attached to the matching
        /// stubs.
        /// </summary>
        private void AddCompoundGroup(IEditSession editSession, IOrderStub order, IOrderGuestItemStub guest, string compoundRootNum, List<SailPlayItem> components, List<SailPlayItem> sailPlayItems)
        {
            Dictionary<string, INewOrderCompoundItemStub> orderCompoundItems = new Dictionary<string, INewOrderCompoundItemStub>();

            Dictionary<string, INewOrderCompoundItemComponentStub> orderCompoundItemComponents = new Dictionary<string, INewOrderCompoundItemComponentStub>();

            var primaryItem = components.FirstOrDefault(x => x.IikoProduct is not null);
            if (primaryItem is null)
            {
                _logger.Error("Ошибка добавление составной позиции. IProduct был null");
                return;
            }

            // Falls back to the default size of the product template's scale when the product
            // itself has no scale.
            var newOrderItemStub = editSession.AddOrderCompoundItem(primaryItem.IikoProduct, order, guest,
                primaryItem.IikoProduct.Scale?.DefaultSize ?? primaryItem.IikoProduct.Template?.Scale?.DefaultSize);

            var firstRootComponentStub = editSession.AddPrimaryComponent(Guid.NewGuid(),
                primaryItem.IikoProduct,
                order,
                newOrderItemStub);

            orderCompoundItems[compoundRootNum] = newOrderItemStub;
            orderCompoundItemComponents[primaryItem.Num] = firstRootComponentStub;

            var secondaryItem = components.FirstOrDefault(x => x != primaryItem);
            if (secondaryItem != null)
            {
                var secondRootComponentStub = editSession.AddSecondaryComponent(Guid.NewGuid(), secondaryItem.IikoProduct, order, newOrderItemStub);
                orderCompoundItemComponents[secondaryItem.Num] = secondRootComponentStub;
                var secondSailPlaySecondaryRootModifiers = sailPlayItems.Where(x => x.ParentNum == secondaryItem.Num)?.ToList();
                if (secondSailPlaySecondaryRootModifiers != null && secondSailPlaySecondaryRootModifiers.Any())
                {
                    foreach (var secondSailPlaySecondaryRootModifier in secondSailPlaySecondaryRootModifiers)
                    {
                        // The modifier amount is per component unit, rounded up: 2 over a
                        // component amount of 2 gives 1, and 3 over 2 gives 1.5, which becomes 2.
                        editSession.AddOrderModifierItem(
                            Guid.NewGuid(),
                            (int)Math.Ceiling(secondSailPlaySecondaryRootModifier.Amount / secondaryItem.Amount),
                            secondSailPlaySecondaryRootModifier.IikoProduct,
                            TryGetProductGroup(sailPlayItems, secondSailPlaySecondaryRootModifier),
                            order,
                            secondRootComponentStub);
                    }
                }
            }

            // Modifiers whose parent is the primary component are attached to that component's
            // stub.
            var firstSailPlayMainModifiers = sailPlayItems.Where(x => x.ParentNum == primaryItem.Num)?.ToList();
            if (firstSailPlayMainModifiers != null && firstSailPlayMainModifiers.Any())
            {
                foreach (var firstSailPlayMainModifier in firstSailPlayMainModifiers)
                {
                    editSession.AddOrderModifierItem(
                        Guid.NewGuid(),
                        (int)Math.Ceiling(firstSailPlayMainModifier.Amount / primaryItem.Amount),
                        firstSailPlayMainModifier.IikoProduct,
                        TryGetProductGroup(sailPlayItems, firstSailPlayMainModifier),
                        order,
                        firstRootComponentStub);
                }
            }

            // Modifiers that share the primary component's ParentNum belong to the compound as a
            // whole and attach to the compound item stub, with amounts divided by the primary
            // amount.
            var firstSailPlayCompoundModifiers = sailPlayItems.Where(x => x.IsModifierPosition && x.ParentNum == primaryItem.ParentNum)?.ToList();
            if (firstSailPlayCompoundModifiers != null && firstSailPlayCompoundModifiers.Any())
            {
                foreach (var firstSailPlayCompoundModifier in firstSailPlayCompoundModifiers)
                {
                    editSession.AddOrderModifierItem(
                        Guid.NewGuid(),
                        (int)Math.Ceiling(firstSailPlayCompoundModifier.Amount / primaryItem.Amount),
                        firstSailPlayCompoundModifier.IikoProduct,
                        TryGetCompoundProductGroup(sailPlayItems, firstSailPlayCompoundModifier),
                        order,
                        newOrderItemStub);
                }
            }
        }


        /// <summary>
        /// Looks the product up by identifier; a miss is logged as an error and returned as null.
        /// </summary>
        private IProduct GetIikoProductBySku(string sku)
        {
            var iikoProduct = _assortmentService.GetProductByIdentifier(sku);
            if (iikoProduct is null)
                _logger.Error("Не удалось найти продукт любимого заказа, sku: {Sku}", sku);

            return iikoProduct;
        }

        /// <summary>
        /// Num becomes a string, a ParentNum of "0" or empty becomes null, and IsModifier keeps the
        /// raw string, where "1" marks a modifier.
        /// </summary>
        private SailPlayItem SailPlayItemConvert(PurchaseCartPosition position)
        {
            var model = new SailPlayItem()
            {
                Num = position.Num.ToString(),
                ParentNum = NormalizeParentNum(position.ParentPositionNum),
                IikoProduct = GetIikoProductBySku(position.Product.Sku),
                Amount = position.Quantity,
                IsModifier = position.IsModifier
            };

            if (model.IikoProduct is null)
                _logger.WithoutSentry().Warning("В номеклатуре iiko не удалось найти позицию из карта СП. sku: {Sku}", position.Product?.Sku);

            return model;
        }

        /// <summary>
        /// "0" and empty values mean top level: "0" becomes null and "5" stays "5".
        /// </summary>
        private static string NormalizeParentNum(string parentNum)
        {
            if (string.IsNullOrEmpty(parentNum) || parentNum == "0")
                return null;
            return parentNum;
        }

        /// <summary>
        /// Only a success status returns data. A warning with the status code -3024 is also logged
        /// at fatal level, and every other result returns null.
        /// </summary>
        public PurchaseResponceContent GetPurchase(string spOrderNum)
        {
            var purchaseRequest = _purchaseClient.GetPurchase(spOrderNum);
            if (purchaseRequest?.Data?.Status == ResponceStatus.Success)
            {
                return purchaseRequest.Data;
            }
            if (purchaseRequest?.Data?.Status == ResponceStatus.Warning)
            {
                if ((int)(purchaseRequest.Data.StatusCode ?? 0) == -3024)
                {
                    _logger.Fatal("У заказа SP {Num} есть дубликат в системе, получить заказ невозможно без id сайлплея", spOrderNum);
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Only EntityModifiedException is retried, giving up to retryCount + 1 attempts in all.
        /// Any other exception propagates at once, and the last EntityModifiedException is rethrown
        /// to the caller after being logged.
        /// </summary>
        private void RetryIfEntityModified(Action actionToExecute, int retryCount = 5)
        {
            Policy
                .Handle<EntityModifiedException>()
                .Retry(retryCount, (ex, retryAttempt) =>
                {
                    _logger.Information("Попытка {RetryAttempt} выполнить метод не удалась, ошибка: {ErrorMessage}", retryAttempt, ex.Message);
                })
                .Execute(actionToExecute);
        }

        /// <summary>
        /// One flattened cart position. Together, the modifier flag and ParentNum sort it: with no
        /// parent it is a root product or a standalone modifier; with a parent it is a compound
        /// component or a modifier attached to that parent.
        /// </summary>
        public class SailPlayItem
        {
            public string Num { get; set; }
            public string ParentNum { get; set; }
            public IProduct IikoProduct { get; set; }
            public decimal Amount { get; set; }
            public string IsModifier { get; set; }
            public bool IsModifierPosition => IsModifier == "1";
            public bool IsRootProduct => !IsModifierPosition && string.IsNullOrEmpty(ParentNum);
            public bool IsCompoundComponent => !IsModifierPosition && !string.IsNullOrEmpty(ParentNum);
            public bool IsStandaloneModifier => IsModifierPosition && string.IsNullOrEmpty(ParentNum);
        }
    }
}
