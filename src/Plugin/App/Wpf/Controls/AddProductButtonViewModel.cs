/*
 * Backs the product tile's add command and holds the current product item, which the view's
 * bindings read. AddProductCommand runs AddProduct, which starts a thread-pool task and then
 * invokes synchronously on the screen view's dispatcher. There it checks the order and operation
 * service, and refuses products with a required simple modifier. Products with group modifiers go
 * to a modifier dialog. Others are added as one unit for the first guest through an edit session
 * submitted with the item's credentials. Failures are logged and reported as an error message, and
 * the command's exception subscription is released by Dispose.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using Plugin.App.Models.SailPlay;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Exceptions;
using Serilog;
using static Plugin.Sdk.Extensions.OperationServiceExtensions;
using ReactiveCommand = ReactiveUI.ReactiveCommand;

namespace Plugin.App.Wpf.Controls;

public class AddProductButtonViewModel : ReactiveObject, IDisposable
{
    /// <summary>
    /// Holds the ThrownExceptions subscription; Dispose releases it.
    /// </summary>
    private readonly CompositeDisposable _disposables;
    private readonly AddProductButton _view;
    private readonly ILogger _logger;

    public AddProductButtonViewModel(AddProductButton view, ILogger logger)
    {
        _view = view;
        // A ReactiveCommand cannot execute again while its observable is still running, so
        // repeated clicks during one add are ignored.
        AddProductCommand = ReactiveCommand.CreateFromObservable(AddProduct);
        _disposables = new CompositeDisposable
        {
            AddProductCommand.ThrownExceptions.Subscribe((Exception ex) => { })
        };
        // The logger may be null; every log call below uses ?. for that reason.
        _logger = logger;
    }

    /// <summary>
    /// [Reactive] raises change notifications, so the view's bindings on Product.* refresh when the
    /// item is replaced.
    /// </summary>
    [Reactive] public AddProductItem Product { get; set; }
    public ReactiveCommand<Unit, Unit> AddProductCommand { get; }
    
    private IObservable<Unit> AddProduct()
    {
        // The outer task only hops threads; all order work runs inside the dispatcher Invoke, and
        // the command's completion is observed on the main thread scheduler.
        return Observable.StartAsync(
            () => Task.Factory.StartNew(
                () =>
                {
                    // Only an AppRouterScreen with a view gets any work; otherwise the command
                    // completes having done nothing.
                    if (Product.Screen is Plugin.Sdk.Wpf.ViewModels.AppRouterScreen screen && screen.View != null)
                    {
                        screen.View.Dispatcher.Invoke(() =>
                        {
                            try
                            {
                                _logger?.Information("Начата попытка добавления продукта '" + Product?.Name + "'.");

                                // A missing order or operation service ends the attempt silently
                                // after the start log.
                                if (Product.Order == null)
                                    return;

                                if (Product.OperationService == null)
                                    return;
                                
                                var productRef = Product.OperationService.GetProductById(Product.Id);
                                // The first guest of the order, or null when it has none.
                                var guestRef = Product.Order.Guests.AsEnumerable().FirstOrDefault();

                                var simpleModifiers = Product.OperationService.GetSimpleModifiers(productRef);
                                // Any simple modifier with a minimum amount above zero stops the
                                // add with a notification; optional simple modifiers do not block
                                // it.
                                if (simpleModifiers is {Count: > 0})
                                {
                                    foreach (var simpleModifier in simpleModifiers)
                                    {
                                        if (simpleModifier.MinimumAmount > 0)
                                        {
                                            _logger?.Debug(
                                                "У продукта был обязательный SimpleModifier {Name}. Добавление вызовет ошибку. Будет отображена нотификация о том, что блюдо не будет добавлено.",
                                                simpleModifier.Product.Name);
                                            Product.OperationService.AddNotificationMessage(
                                                $"Блюдо '{productRef?.Name}' не удалось добавить. Блюда с простыми модификаторами не поддерживаются.");
                                            return;
                                        }
                                    }
                                }

                                var groupModifiers = Product.OperationService.GetGroupModifiers(productRef);
                                // With group modifiers the choice goes to the modifier dialog, and
                                // nothing is added here.
                                if (groupModifiers.Any())
                                {
                                    _logger?.Information("Для продукта '" + Product?.Name + "' есть модификаторы.");
                                    Product.ViewService.NavigateToModifyChangeDialog(Product.Screen, Product,
                                        groupModifiers);
                                    return;
                                }

                                // The item and its optional comment go into one edit session and
                                // are submitted together with the item's credentials.
                                var editSession = Product.OperationService.CreateEditSession();
                                var orderRef = Product.OperationService.GetOrderById(Product.Order.Id);

                                var item = editSession.AddOrderProductItem(1, productRef, orderRef,
                                    guestRef, null);
                                
                                if (!string.IsNullOrWhiteSpace(Product.Comment))
                                    editSession.ChangeOrderItemComment(Product.Comment, orderRef,
                                        item);

                                Product.OperationService.SubmitChanges(editSession, Product.Credentials);
                                _logger?.Information(
                                    "Блюдо без модификаторов '" + productRef?.Name + "' было добавлено.");
                                Product.OperationService.AddNotificationMessage($"Блюдо '{productRef?.Name}' было добавлено.");
                            }
                            catch (EntityNotFoundException ex)
                            {
                                _logger?.Error(
                                    "[ViewModel] When adding a gift item, no product was found with {ProductId}. Error: {ErrorMessage}",
                                    Product.Id, ex.Message);
                                Product.OperationService.AddErrorMessage("Не удалось добавить позицию.");
                            }
                            catch (ConstraintViolationException ex)
                            {
                                _logger?.Error(ex, "[ViewModel] {ViewModel}: не удалось добавить позицию. Ошибка: {ErrorMessage}",
                                    nameof(AddProductButtonViewModel), ex.Message);
                                Product.OperationService.AddErrorMessage("Не удалось добавить позицию.");
                            }
                            catch (Exception ex)
                            {
                                _logger?.Error(ex, "[ViewModel] {ViewModel}: не удалось добавить позицию. Ошибка: {ErrorMessage}", nameof(AddProductButtonViewModel), ex.Message);
                                Product.OperationService.AddErrorMessage("Не удалось добавить позицию.");
                            }
                        });
                    }
                }
            ), RxApp.MainThreadScheduler
        );
    }

    /// <summary>
    /// Releases the command's exception subscription.
    /// </summary>
    public void Dispose()
    {
        _disposables?.Dispose();
    }
}
