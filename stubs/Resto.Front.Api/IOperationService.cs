// Стенд: iikoFront Resto.Front.Api V8.
using System;
using System.Collections.Generic;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Brd;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Editors;
using Resto.Front.Api.Editors.Stubs;
using Resto.Front.Api.UI;

namespace Resto.Front.Api;

public interface IOperationService
{
    IReadOnlyList<IOrder> GetOrders(bool includeDeleted = false);

    IOrder GetOrderById(Guid id);
    IReadOnlyList<IProduct> GetProducts();
    IReadOnlyList<IProductGroup> GetProductGroups();

    IProduct GetProductById(Guid id);
    bool IsStopListProductSellingRestricted(IProduct product, IProductSize productSize);
    IReadOnlyList<IPaymentType> GetPaymentTypes();
    IReadOnlyList<IClient> GetClients();
    IClient TryGetClientById(Guid id);

    string TryGetOrderExternalDataByKey(IOrder order, string key);
    IEditSession CreateEditSession();

    void SubmitChanges(IEditSession editSession, ICredentials credentials);
    IOrderProductItem AddOrderProductItem(Guid id, decimal amount, IProduct product, IOrderStub order, IOrderGuestItemStub guest, IProductSize productSize, ICredentials credentials);
    void ChangeOrderCookingItemAmount(decimal amount, IOrderCookingItemStub orderItem, IOrderStub order, ICredentials credentials);
    IDisposable AddButtonToOrderEditScreen(string caption, Action<(IOrder Order, IOperationService Service, IViewManager ViewManager)> callback);
    IDisposable AddButtonToPluginsMenu(string caption, Action<(IViewManager ViewManager, IReceiptPrinter ReceiptPrinter)> callback);
    void AddNotificationMessage(string message);
    void AddWarningMessage(string message);
    void AddErrorMessage(string message);

    ICredentials AuthenticateByPin(string pin);
    bool IsAdministrator(ICredentials credentials);

    IDisposable RegisterExternalOperation(int moduleId, string serviceName, string operationName, Func<string, string> operation);
    bool IsExternalOperationRegistered(int moduleId, string serviceName, string operationName);
    string CallExternalOperation(int moduleId, string serviceName, string operationName, string input);
}
