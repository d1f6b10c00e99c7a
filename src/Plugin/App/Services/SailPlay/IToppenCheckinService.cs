/*
 * Contract for scan-driven check-in. OnBarcodeScanned takes the scan value, order, operation
 * service and view manager as one named tuple. Dispose is declared on the interface itself, which
 * does not extend IDisposable.
 */
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.UI;
using ReactiveUI;

namespace Plugin.App.Services.SailPlay
{
	public interface IToppenCheckinService
	{
		void Dispose();
		bool OnBarcodeScanned((string ScanValue, IOrder Order, IOperationService OperationService, IViewManager ViewManager) tuple);
		bool TryHandleAndNavigate(string scanValue, IOrder order, IViewManager viewManager, IOperationService operationService = null, IScreen screen = null);
	}
}
