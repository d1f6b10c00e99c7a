// Стенд: iikoFront Resto.Front.Api V8.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Brd;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Editors;
using Resto.Front.Api.Editors.Stubs;
using Resto.Front.Api.Exceptions;
using Resto.Front.Api.InMemory;

namespace Resto.Front.Api;

public sealed partial class FrontHost
{
    private readonly Dictionary<(int, string, string), Func<string, string>> _externalOperations = new();

    /// <summary>
    /// includeDeleted is ignored and every stored order is returned, sorted by number; in the
    /// iikoFront API deleted orders are left out unless it is true.
    /// </summary>
    public IReadOnlyList<IOrder> GetOrders(bool includeDeleted = false) =>
        Read(() => _orders.Values.OrderBy(o => o.Number).ToList<IOrder>());

    public IOrder GetOrderById(Guid id) => Read(() => FindOrder(id));

    public IReadOnlyList<IProduct> GetProducts() => Read(() => _products.ToList<IProduct>());

    public IReadOnlyList<IProductGroup> GetProductGroups() => Read(() => _groups.ToList<IProductGroup>());

    public IProduct GetProductById(Guid id) =>
        Read(() => _products.FirstOrDefault(p => p.Id == id) ?? throw new EntityNotFoundException($"Продукт {id} не найден."));

    public bool IsStopListProductSellingRestricted(IProduct product, IProductSize productSize) => Read(() => _stopList.Contains(product.Id));

    public IReadOnlyList<IPaymentType> GetPaymentTypes() => Read(() => _paymentTypes.ToList<IPaymentType>());

    public IReadOnlyList<IClient> GetClients() => Read(() => _clients.ToList<IClient>());

    public IClient TryGetClientById(Guid id) => Read(() => _clients.FirstOrDefault(c => c.Id == id));

    public string TryGetOrderExternalDataByKey(IOrder order, string key) =>
        Read(() => FindOrder(order.Id).ExternalData.TryGetValue(key, out var value) ? value : null);

    public IEditSession CreateEditSession() => new EditSession(this);

    public void SubmitChanges(IEditSession editSession, ICredentials credentials)
    {
        if (credentials == null)
            throw new ArgumentNullException(nameof(credentials));
        var session = (EditSession)editSession;
        var changed = new Dictionary<Guid, Order>();
        lock (_sync)
        {
            foreach (var (stub, checkRevision, apply) in session.Changes)
            {
                var current = FindOrder(stub.Id);
                if (checkRevision && stub is IOrder read && read.Revision != current.Revision)
                    throw new EntityModifiedException($"Заказ №{current.Number} изменён после чтения (ревизия {read.Revision}, сейчас {current.Revision}).");
                if (checkRevision && current.Status >= OrderStatus.Closed)
                    throw new ConstraintViolationException($"Заказ №{current.Number} закрыт или удалён.");
                if (!changed.TryGetValue(stub.Id, out var order))
                    changed[stub.Id] = order = current.Copy();
                apply(order);
            }
            var card = session.NewClients.FirstOrDefault(n => !string.IsNullOrEmpty(n.CardNumber) && _clients.Any(c => c.CardNumber == n.CardNumber))?.CardNumber;
            if (card != null)
                throw new EntityAlreadyInUseException($"Карта {card} уже есть у другого клиента.");
            _clients.AddRange(session.NewClients);
            foreach (var order in changed.Values)
                _orders[order.Id] = order;
        }
        foreach (var order in changed.Values)
            _orderChanged.OnNext(new EntityChangedEventArgs<IOrder>(order));
    }

    public IOrderProductItem AddOrderProductItem(Guid id, decimal amount, IProduct product, IOrderStub order, IOrderGuestItemStub guest, IProductSize productSize, ICredentials credentials)
    {
        var session = new EditSession(this);
        session.AddOrderProductItem(id, amount, product, order, guest, productSize);
        SubmitChanges(session, credentials);
        return (ProductItem)((Order)GetOrderById(order.Id)).Item(id);
    }

    public void ChangeOrderCookingItemAmount(decimal amount, IOrderCookingItemStub orderItem, IOrderStub order, ICredentials credentials)
    {
        if (amount <= 0)
            throw new ConstraintViolationException($"Количество {amount} недопустимо.");
        var session = new EditSession(this);
        session.Change(order, o => o.Item(orderItem.Id).Amount = amount);
        SubmitChanges(session, credentials);
    }

    public ICredentials AuthenticateByPin(string pin) =>
        Read(() => _users.FirstOrDefault(u => u.Pin != null && u.Pin == pin) is { } user ? new Credentials(user) : null);

    public bool IsAdministrator(ICredentials credentials) => Read(() => credentials is Credentials c && (c.User ?? _currentUser).IsAdmin);

    public IDisposable RegisterExternalOperation(int moduleId, string serviceName, string operationName, Func<string, string> operation)
    {
        var key = (moduleId, serviceName, operationName);
        lock (_externalOperations)
        {
            if (_externalOperations.ContainsKey(key))
                throw new EntityAlreadyInUseException($"Операция {serviceName}.{operationName} модуля {moduleId} уже зарегистрирована.");
            _externalOperations[key] = operation;
        }
        return Disposable.Create(() =>
        {
            lock (_externalOperations)
                _externalOperations.Remove(key);
        });
    }

    public bool IsExternalOperationRegistered(int moduleId, string serviceName, string operationName)
    {
        lock (_externalOperations)
            return _externalOperations.ContainsKey((moduleId, serviceName, operationName));
    }

    public string CallExternalOperation(int moduleId, string serviceName, string operationName, string input)
    {
        Func<string, string> operation;
        lock (_externalOperations)
            if (!_externalOperations.TryGetValue((moduleId, serviceName, operationName), out operation))
                throw new EntityNotFoundException($"Операция {serviceName}.{operationName} модуля {moduleId} не зарегистрирована.");
        return operation(input);
    }

    private T Read<T>(Func<T> read)
    {
        lock (_sync)
            return read();
    }
}
