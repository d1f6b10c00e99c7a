/*
 * Contract for opening the plugin's screens. Navigate methods return the routable view model they
 * open. They take an IScreen with either an IViewManager or a RoutingState. Show methods return
 * nothing, except the tag and promocode editors, which return the edited lists. ShowOrNavigate
 * methods take both an IScreen and an IViewManager. The check-in, new-card, registration and
 * action-choice navigations accept an onError callback.
 */
using System.Collections.Generic;
using Plugin.App.Models;
using Plugin.App.Models.SailPlay;
using Plugin.App.Wpf.Models;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.UI;
using ReactiveUI;
using Resto.Front.Api.Data.Assortment;

namespace Plugin.App.Interfaces
{
    public interface IViewService
    {
	    /// <summary>
	    /// Omitted WindowOptions arguments take the type's default value.
	    /// </summary>
	    IRoutableViewModel NavigateToAnonymousPromocode(IScreen screen, IViewManager viewManager, IOperationService operationService, IOrder order, WindowOptions windowOptions = default);
	    IRoutableViewModel NavigateToGuestCheckin(IScreen screen, IViewManager viewManager, IOperationService operationService, IOrder order, System.Action<System.Exception> onError);
	    IRoutableViewModel NavigateToLoyalty(IScreen screen, IViewManager viewManager, IOperationService operationService, IOrder order, WindowOptions windowOptions = default);
	    IRoutableViewModel NavigateToNewCardDialog(IScreen screen, IViewManager viewManager, IOperationService operationService, IOrder order, System.Action<System.Exception> onError);
	    /// <summary>
	    /// The offers, history and privilege views take a RoutingState instead of a view manager.
	    /// </summary>
	    IRoutableViewModel NavigateToOffers(RoutingState state, IScreen screen, IOperationService operationService, IOrder order);
	    IRoutableViewModel NavigateToOrdersHistory(RoutingState state, IScreen screen, IOrder order);
	    IRoutableViewModel NavigateToPointsHistory(RoutingState state, IScreen screen, IOrder order);
	    IRoutableViewModel NavigateToRegistrationDialog(IScreen screen, IViewManager viewManager, IOperationService operationService, IOrder order, System.Action<System.Exception> onError);
	    IRoutableViewModel NavigateToSecondaryUserEditor(IScreen screen, IViewManager viewManager, IOperationService operationService, IOrder order);
	    IRoutableViewModel NavigateToUserPrivilege(RoutingState state, IScreen screen, IOrder order);
	    /// <summary>
	    /// Takes a product item and its group modifiers instead of an order.
	    /// </summary>
	    IRoutableViewModel NavigateToModifyChangeDialog(
		    IScreen screen,
		    AddProductItem productItem,
		    IReadOnlyList<IGroupModifier> modifiers);
	    /// <summary>
	    /// Here onError is optional and null by default, unlike the other dialog navigations, where
	    /// it must be passed.
	    /// </summary>
	    IRoutableViewModel NavigateToActionChoiceDialog(IScreen screen, IViewManager viewManager, IOperationService operationService, IOrder order, System.Action<System.Exception> onError = null);
	    void ShowActionChoiceDialog(IViewManager viewManager, IOperationService operationService, IOrder order);
	    void ShowLoyaltyDialog(IViewManager viewManager, IOperationService operationService, IOrder order, WindowOptions windowOptions = default);
	    void ShowAnonymousPromocode(IViewManager viewManager, IOperationService operationService, IOrder order, WindowOptions windowOptions = default);
	    void ShowSailPlayConfigurator(IViewManager viewManager);
	    void ShowOrNavigateToLoyalty(IScreen screen, IOrder order, IViewManager viewManager, IOperationService operationService, WindowOptions windowOptions = default);
	    void ShowOrNavigateToAnonymousPromocode(IScreen screen, IOrder order, IViewManager viewManager, IOperationService operationService, WindowOptions windowOptions = default);
	    /// <summary>
	    /// Returns the tag list from the dialog for the given phone and card.
	    /// </summary>
	    List<TagModel> ShowTagsEditDialog(IViewManager viewManager, string phone, string card);
	    /// <summary>
	    /// phone is optional and null by default.
	    /// </summary>
	    List<PromocodeModel> ShowPromocodesEditDialog(IViewManager viewManager, IOrder order, string phone = null);
    }
}
