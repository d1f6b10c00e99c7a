/*
 * Backs the first window of the flow, where the cashier chooses between the guest path and the
 * anonymous promocode path for the same order. Each command only navigates through the view
 * service. The guest command reads the order again and opens loyalty when a client is already
 * attached; otherwise it opens guest check-in with a null last argument. Close goes back along the
 * host screen's router.
 */
using System.Reactive;
using Plugin.App.Interfaces;
using ReactiveUI;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.UI;

namespace Plugin.App.Wpf.ViewModels;

/// <summary>
/// VM окна выбора действия: гость или анонимный промокод
/// </summary>
public class ActionChoiceViewModel : ReactiveObject, IRoutableViewModel
{
    public ActionChoiceViewModel(
        IScreen screen,
        IViewManager viewManager,
        IOperationService operationService,
        IOrder order,
        IViewService viewService,
        IOrderUserService orderUserService)
    {
        HostScreen = screen;

        GuestCommand = ReactiveCommand.Create(() =>
        {
            // The order is looked up again by id, so the client check uses its current state
            // rather than the instance captured when the window was built.
            if (orderUserService.GetOrderClient(operationService.GetOrderById(order.Id), operationService) != null)
                viewService.NavigateToLoyalty(screen, viewManager, operationService, order);
            else
                viewService.NavigateToGuestCheckin(screen, viewManager, operationService, order, null);
        });

        PromocodeCommand = ReactiveCommand.Create(() =>
        {
            viewService.NavigateToAnonymousPromocode(screen, viewManager, operationService, order);
        });

        CloseCommand = ReactiveCommand.Create(() => HostScreen.Back());
    }

    public string UrlPathSegment => "ActionChoice";

    public IScreen HostScreen { get; }

    /// <summary>"Гость": лояльность, если у заказа есть гость, иначе поиск гостя</summary>
    public ReactiveCommand<Unit, Unit> GuestCommand { get; }

    /// <summary>"Промокод": анонимный промокод</summary>
    public ReactiveCommand<Unit, Unit> PromocodeCommand { get; }

    /// <summary>Закрыть окно</summary>
    public ReactiveCommand<Unit, Unit> CloseCommand { get; }
}
