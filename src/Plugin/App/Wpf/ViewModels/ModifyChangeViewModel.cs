/*
 * Walks the user through the modifier groups of a product being added to an order, one group per
 * page, and records the choices in a single edit session. The constructor opens the session, adds
 * the product with amount one to the order's last guest and loads the first group. The add and
 * remove commands adjust per-item amounts and the running total, while each command's canExecute
 * keeps the total within the group's bounds. Applying writes the current group's modifiers under
 * the new product item, then either loads the next group or submits the session and navigates
 * back.
 */
using DynamicData.Binding;
using Plugin.App.Models.SailPlay;
using Plugin.Sdk.Extensions;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Editors;
using Resto.Front.Api.Editors.Stubs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Windows.Threading;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Resto.Front.Api.Data.Assortment;
using Serilog;
using Splat;
using Plugin.Sdk.Wpf.ViewModels;
using ILogger = Serilog.ILogger;

namespace Plugin.App.Wpf.ViewModels
{
    /// <summary>
    /// VM окна выбора модификаторов при добавлении продукта
    /// </summary>
    public class ModifyChangeViewModel : ReactiveObject, IRoutableViewModel, IEnableLogger
    {
        private readonly AddProductItem _productItem;
        private readonly ILogger _logger;
        private readonly ICredentials _credentials;
        
        /// <summary>
        /// Collects every change made in this window: the product item, its comment and the
        /// modifiers of all groups. Nothing reaches the order until the last group is applied and
        /// the session is submitted.
        /// </summary>
        private readonly IEditSession _editSession;

        /// <summary>
        /// Index into _modifiers of the group currently shown; it only moves forward, one step per
        /// applied group.
        /// </summary>
        private int _indexModifyGroup;
        
        private readonly IReadOnlyList<IGroupModifier> _modifiers;

        /// <summary>
        /// Stub of the product item created in the constructor; every modifier added later uses it
        /// as its parent.
        /// </summary>
        private readonly INewOrderProductItemStub _newPosition;
        
        /// <summary>
        /// Resolves to null when the host screen is not an AppRouterScreen.
        /// </summary>
        private Dispatcher Dispatcher => (HostScreen as AppRouterScreen)?.View.Dispatcher;

        private readonly CompositeDisposable _disposable =
            new CompositeDisposable();

        public ModifyChangeViewModel(
            IScreen screen,
            AddProductItem productItem,
            IReadOnlyList<IGroupModifier> modifiers, 
            ICredentials credentials, 
            ILogger logger)
        {
            _editSession = productItem.OperationService.CreateEditSession();

            _modifiers = modifiers;
            
            _productItem = productItem;

            _credentials = credentials;

            _logger = logger;
            
            HostScreen = screen;

            // Loads the first group straight away, so modifiers must hold at least one group;
            // index zero is read here.
            SetValue(_modifiers[_indexModifyGroup]);

            var currentOrder = _productItem.OperationService.GetOrderById(_productItem.Order.Id);

            // The product is added with amount one to the last guest of the order.
            _newPosition = _editSession.AddOrderProductItem(
                amount: decimal.One, 
                product: _productItem.OperationService.GetProductById(_productItem.Id),
                order: currentOrder, 
                guest: _productItem.Order.Guests.Last()); 

            // A comment that is empty or only whitespace is not written to the item.
            if (!string.IsNullOrWhiteSpace(_productItem.Comment))
            {
                _editSession.ChangeOrderItemComment(
                    comment: _productItem.Comment, 
                    order: currentOrder, 
                    orderItem: _newPosition); 
            }

            BackNavigateCommand = ReactiveCommand.Create(
                    execute: () => { HostScreen.Router.NavigateBack.Execute().Subscribe(); })
                .DisposeWith(_disposable);

            // Applying is allowed only while the total lies within the group's bounds; with min 1
            // and max 3, totals 1 to 3 enable it and 0 disables it.
            AddModifyToOrderCommand = ReactiveCommand.Create(
                    execute: AddModifyToOrder,
                    canExecute: this.WhenAnyValue(x => x.AddedModifyCount, x => x.MinModifyCount, x => x.MaxModifyCount, (count, min, max) => count >= min && count <= max))
                .DisposeWith(_disposable);

            // Adding stays enabled only while the group total is below the group maximum,
            // regardless of each item's own maximum.
            AddedModifyCommand = ReactiveCommand.Create<ModifyItem>(
                    execute: AddModify,
                    canExecute: this.WhenAnyValue(x => x.AddedModifyCount, x => x.MaxModifyCount, (count, max) => count < max))
                .DisposeWith(_disposable);
                
            // Removing is enabled while anything is selected; the per-item minimum is checked
            // inside RemoveModify.
            RemoveModifyCommand = ReactiveCommand.Create<ModifyItem>(
                    execute: RemoveModify,
                    canExecute: this.WhenAnyValue(x => x.AddedModifyCount, (count) => count > 0))
                .DisposeWith(_disposable);
        }
        
        /// <summary>
        /// Обновляет текст страницы о прогрессе заполнения групп модификаторов
        /// </summary>
        private void UpdatePageText()
        {
            // Runs on the view's dispatcher so the bound text properties change on the UI thread.
            Dispatcher.Invoke(() =>
            {
                if (_modifiers.Count > 1)
                {
                    CurrentPageText = $"{_indexModifyGroup + 1} из {_modifiers.Count}";
                    
                    // With three groups, index 1 gives "2 из 3" and "ДАЛЕЕ", and index 2 gives "3
                    // из 3" and "ОК".
                    ApplyButtonText = _modifiers.Count == _indexModifyGroup + 1 ? "ОК" : "ДАЛЕЕ";
                }
                else
                {
                    CurrentPageText = string.Empty;

                    ApplyButtonText = "ОК";
                }
            });
        }
        
        private void RemoveModify(ModifyItem modifyItem)
        {
            // Does nothing when no dispatcher is available.
            Dispatcher?.Invoke(() =>
            {
                // An item already at its own minimum is left unchanged.
                if (modifyItem.IsMinAmount) return;
            
                // The command parameter is matched by Id against the current list, and the matched
                // item is the one that changes.
                var item = ModifyItems.FirstOrDefault(q => q.Id.Equals(modifyItem.Id));
                item.Amount--;
                // The flags are recomputed after each step; with min 0 and max 2, going from 1 to
                // 0 sets IsMinAmount and clears IsMaxAmount.
                item.IsMaxAmount = item.Amount.Equals(modifyItem.MaxAmount);
                item.IsMinAmount = item.Amount.Equals(modifyItem.MinAmount);

                // Assigning a new collection instance raises the change for ModifyItems, so
                // bindings read the items again.
                ModifyItems = new ObservableCollection<ModifyItem>(ModifyItems);
                
                // The total is recomputed from all items rather than decremented, so it always
                // equals the sum of their amounts.
                AddedModifyCount = ModifyItems.Sum(s => s.Amount);
            });
        }

        private void AddModify(ModifyItem modifyItem)
        {
            Dispatcher?.Invoke(() =>
            {
                // An item already at its own maximum is left unchanged.
                if (modifyItem.IsMaxAmount) return;
                
                var item = ModifyItems.FirstOrDefault(q => q.Id.Equals(modifyItem.Id));
                item.Amount++;
                item.IsMaxAmount = item.Amount.Equals(modifyItem.MaxAmount);
                item.IsMinAmount = item.Amount.Equals(modifyItem.MinAmount);

                // Same refresh as in RemoveModify.
                ModifyItems = new ObservableCollection<ModifyItem>(ModifyItems);
                
                AddedModifyCount = ModifyItems.Sum(s => s.Amount);
            });
        }
        
        /// <summary>
        /// Обновляет данные группы модификаторов
        /// </summary>
        /// <param name="groupModifier">Группа модификаторов</param>
        private void SetValue(IGroupModifier groupModifier)
        {
            // Reset before the items are built, because the selector below adds each item's
            // starting amount to this total.
            AddedModifyCount = 0;

            MaxModifyCount = groupModifier.MaximumAmount;
            
            MinModifyCount = groupModifier.MinimumAmount;

            UpdatePageText();
            
            // The collection constructor enumerates the selector once, so the total is complete
            // when this assignment finishes.
            ModifyItems = new ObservableCollectionExtended<ModifyItem>(
                groupModifier.Items.Select(s =>
                                           {
                                               // Prefers an amount already set on the product item
                                               // for this modifier product, and falls back to the
                                               // group item's default amount.
                                               var defaultValue = _productItem.ModifierItems
                                                                          ?.FirstOrDefault(x => x.Id == s.Product.Id)
                                                                          ?.Amount ?? s.DefaultAmount;

                                               // Out-of-range starting amounts are clamped: with
                                               // min 0 and max 2, a prior amount of 5 becomes 2 and
                                               // the item starts with IsMaxAmount set.
                                               if (defaultValue > s.MaximumAmount)
                                               {
                                                   _logger.WithoutSentry()
                                                          .Warning("Количество модификатора {Name} было выше максимального, значение будет изменено с {Before} на {After}.",
                                                                   s.Product.Name,
                                                                   defaultValue,
                                                                   s.MaximumAmount);
                                                   defaultValue = s.MaximumAmount;
                                               }
                                               else if (defaultValue < s.MinimumAmount)
                                               {
                                                   _logger.WithoutSentry()
                                                          .Warning("Количество модификатора {Name} было выше максимального, значение будет изменено с {Before} на {After}.",
                                                                   s.Product.Name,
                                                                   defaultValue,
                                                                   s.MinimumAmount);
                                                   defaultValue = s.MinimumAmount;
                                               }

                                               // Starting amounts count toward the total, so a
                                               // group whose defaults already meet the minimum can
                                               // be applied without any clicks.
                                               AddedModifyCount += defaultValue;

                                               return new ModifyItem
                                               {
                                                   Id = s.Product.Id,
                                                   Name = s.Product.Name,
                                                   Amount = defaultValue,
                                                   MaxAmount = s.MaximumAmount,
                                                   MinAmount = s.MinimumAmount,
                                                   IsMaxAmount = defaultValue == s.MaximumAmount,
                                                   IsMinAmount = defaultValue == s.MinimumAmount
                                               };
                                           }));
        }
        
        /// <summary>
        /// Добавляет модификатор к продукту
        /// </summary>
        private void AddModifyToOrder()
        {
            try
            {
                // The group being applied is the one shown, which is the one at the current index.
                var groupModifier = _modifiers[_indexModifyGroup];
                
                // The order is fetched again by id for this group's modifier writes.
                var currentOrder = _productItem.OperationService.GetOrderById(_productItem.Order.Id);
                
                // Items with zero amount are skipped; each selected item becomes one modifier row
                // of the group's product group under the new position.
                foreach (var modifyItem in ModifyItems.Where(q => q.Amount > 0))
                {
                    _editSession.AddOrderModifierItem(
                        amount: modifyItem.Amount, 
                        product: _productItem.OperationService.GetProductById(modifyItem.Id),
                        group: groupModifier.ProductGroup,
                        order: currentOrder, 
                        parent: _newPosition); 
                }
                
                // Comparing with the last group decides between moving to the next page and
                // finishing.
                if (!_modifiers.Last().Equals(groupModifier))
                {
                    _indexModifyGroup++;
                    // Loading the next group resets the total and the page text, while the
                    // modifiers already written stay in the edit session.
                    SetValue(_modifiers[_indexModifyGroup]);
                }
                else
                {
                    // Submits everything gathered in the session at once, using the credentials
                    // passed to the constructor.
                    _productItem.OperationService.SubmitChanges(_editSession, _credentials);

                    _logger?.Information("Успешное добавление позиции с {Count} группами модификаторов и продуктом {Name}.",
                                         _modifiers?.Count,
                                         _productItem?.Name);

                    // Leaves this page after a successful submit.
                    BackNavigateCommand.Execute().RunAsync(CancellationToken.None);
                }
            }
            catch (Exception e)
            {
                // Any failure, including a failed submit, is logged and the window stays on the
                // current group.
                _logger?.Error(e, "Ошибка при добавлении позиции с {Count} группами модификаторов и продуктом {Name}.",
                               _modifiers?.Count,
                               _productItem?.Name);
            }
        }

        /// <summary>
        /// Fixed route segment that identifies this view model to the router.
        /// </summary>
        public string UrlPathSegment => "ModifyChangeViewModel";

        public IScreen HostScreen { get; }

        public ReactiveCommand<Unit, Unit> BackNavigateCommand { get; }
        
        public ReactiveCommand<Unit, Unit> AddModifyToOrderCommand { get; }
        
        public ReactiveCommand<ModifyItem, Unit> AddedModifyCommand { get; }

        public ReactiveCommand<ModifyItem, Unit> RemoveModifyCommand { get; }
        
        [Reactive]
        public ObservableCollection<ModifyItem> ModifyItems { get; set; }
        
        /// <summary>
        /// Минимальное количество модификаторов группы
        /// </summary>
        [Reactive]
        public int MinModifyCount { get; set; }

        /// <summary>
        /// Максимальное количество модификаторов группы
        /// </summary>
        [Reactive]
        public int MaxModifyCount { get; set; }
        
        /// <summary>
        /// Текущее выбранное количество модификаторов
        /// </summary>
        [Reactive]
        public int AddedModifyCount { get; set; }

        /// <summary>
        /// Текст со страницой групп модификаторов
        /// </summary>
        [Reactive]
        public string CurrentPageText { get; set; }

        /// <summary>
        /// Текст кнопки применения
        /// </summary>
        [Reactive]
        public string ApplyButtonText { get; set; }
    }
}
