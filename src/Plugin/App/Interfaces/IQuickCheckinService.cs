/*
 * Contract that converts a scanned value into quick check-in data and handles a scan for an order,
 * which can open views. tryNavigateOnly is an optional flag, false by default.
 */
using Plugin.App.Models.SailPlay;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.UI;
using ReactiveUI;

namespace Plugin.App.Interfaces
{
    public interface IQuickCheckinService
    {
        QuickCheckinData ConvertFromBarcode(string scanValue);

		bool TryHandleAndNavigate(string scanValue, IOrder order, IViewManager viewManager, IOperationService operationService = null, IScreen screen = null, bool tryNavigateOnly = false);
	}
}
