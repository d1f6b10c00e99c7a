// Стенд: iikoFront Resto.Front.Api V8.
using System;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.OperationContexts;
using Resto.Front.Api.UI;

namespace Resto.Front.Api;

public interface INotificationService
{
    HandledNotification<(string ScanValue, IOrder Order, IOperationService OperationService, IViewManager ViewManager)> OrderEditBarcodeScanned { get; }
    IObservable<(IPaymentScreenUpdatedContext Context, IViewManager ViewManager)> PaymentScreenUpdated { get; }
    IObservable<(IOrder Order, IPointOfSale PointOfSale, IOperationService OperationService, IViewManager ViewManager, INavigatingToPaymentScreenOperationContext Context)> NavigatingToPaymentScreen { get; }

    IObservable<EntityChangedEventArgs<IOrder>> OrderChanged { get; }

    IObservable<string> ScreenChanged { get; }
}
