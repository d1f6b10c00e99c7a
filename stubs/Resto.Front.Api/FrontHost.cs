// Стенд: iikoFront Resto.Front.Api V8.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Resto.Front.Api.Attributes;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Brd;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Editors.Stubs;
using Resto.Front.Api.Exceptions;
using Resto.Front.Api.InMemory;
using Resto.Front.Api.UI;

namespace Resto.Front.Api;

public sealed partial class FrontHost : IOperationService, INotificationService, IViewManager, IReceiptPrinter
{
    private readonly object _sync = new();
    private readonly LicenseServer _licenseServer = new();
    private readonly List<ProductGroup> _groups = new();
    private readonly List<Product> _products = new();
    private readonly HashSet<Guid> _stopList = new();
    private readonly List<PaymentType> _paymentTypes = new();
    private readonly List<Client> _clients = new();
    private readonly Dictionary<Guid, Order> _orders = new();
    private readonly List<User> _users = new();
    private User _currentUser;

    public FrontHost(string configFolder)
    {
        ConfigFolder = configFolder;
        _users.Add(_currentUser = new User());
        Current = this;
    }

    public static FrontHost Current { get; private set; }

    public string ConfigFolder { get; }
    public IOperationService Operations => this;
    public INotificationService Notifications => this;
    public IViewManager ViewManager => this;
    public IReceiptPrinter ReceiptPrinter => this;

    public ICredentials Credentials { get; } = new Credentials(null);

    public string LoadPlugin(Type pluginType)
    {
        var moduleId = pluginType.GetCustomAttribute<PluginLicenseModuleIdAttribute>()?.ModuleId
            ?? throw new InvalidOperationException($"У плагина {pluginType.FullName} нет атрибута PluginLicenseModuleId.");
        return _licenseServer.RequestLicense(moduleId) + ": плагин не загружен.";
    }

    public IProductGroup AddProductGroup(string name, IProductGroup parent = null) =>
        Add(_groups, new ProductGroup { Name = name, Parent = parent });

    public IProduct AddProduct(string number, string name, decimal price, IProductGroup parent = null) =>
        Add(_products, new Product { Number = number, Name = name, Price = price, Parent = parent });

    public ICompoundItemTemplate SetTemplate(IProduct product, params string[] sizes) =>
        ((Product)product).Template = new CompoundItemTemplate { Scale = sizes.Length > 0 ? new ProductScale(sizes) : null };

    public IGroupModifier AddGroupModifier(IProduct product, IProductGroup group, int minimum, int maximum,
        params (IProduct Product, int Minimum, int Maximum, int Default)[] items) =>
        Add(((Product)product).GroupModifiers, new GroupModifier
        {
            ProductGroup = group, MinimumAmount = minimum, MaximumAmount = maximum,
            Items = items.Select(i => new Modifier { Product = i.Product, MinimumAmount = i.Minimum, MaximumAmount = i.Maximum, DefaultAmount = i.Default }).ToList()
        });

    public void SetStopList(IProduct product, bool restricted = true)
    {
        lock (_sync)
            _ = restricted ? _stopList.Add(product.Id) : _stopList.Remove(product.Id);
    }

    public IPaymentType AddPaymentType(PaymentTypeKind kind) =>
        Add(_paymentTypes, new PaymentType { Kind = kind });

    public IClient AddClient(string name, string phone, string cardNumber) =>
        Add(_clients, new Client
        {
            Id = Guid.NewGuid(), Name = name, CardNumber = cardNumber,
            Phones = phone == null ? new List<IPhone>() : new List<IPhone> { new PhoneDto { Value = phone, IsMain = true } }
        });

    public IOrder CreateOrder(DateTime? openTime = null) => Open(new Order(), openTime);

    public IDeliveryOrder CreateDeliveryOrder(DateTime? openTime = null) => (IDeliveryOrder)Open(new DeliveryOrder(), openTime);

    public IOrder SetOrderStatus(IOrderStub order, OrderStatus status) => Update(order, o => o.Status = status);

    public void RemoveOrder(IOrderStub order)
    {
        Order removed;
        lock (_sync)
        {
            removed = FindOrder(order.Id);
            _orders.Remove(order.Id);
        }
        _orderChanged.OnNext(new EntityChangedEventArgs<IOrder>(removed));
    }

    public IUser AddUser(string pin, bool isAdministrator) =>
        Add(_users, new User { Pin = pin, IsAdmin = isAdministrator });

    public void LogIn(IUser user)
    {
        lock (_sync)
            _currentUser = (User)user;
    }

    private T Add<T, TList>(List<TList> list, T item) where T : TList
    {
        lock (_sync)
            list.Add(item);
        return item;
    }

    private Order Open(Order order, DateTime? openTime)
    {
        lock (_sync)
        {
            order.Number = _orders.Count == 0 ? 1 : _orders.Values.Max(o => o.Number) + 1;
            order.OpenTime = openTime ?? DateTime.Now;
            order.Guests.Add(new Guest());
            _orders.Add(order.Id, order);
        }
        _orderChanged.OnNext(new EntityChangedEventArgs<IOrder>(order));
        return order;
    }

    private IOrder Update(IOrderStub stub, Action<Order> apply)
    {
        Order order;
        lock (_sync)
        {
            order = FindOrder(stub.Id).Copy();
            apply(order);
            _orders[order.Id] = order;
        }
        _orderChanged.OnNext(new EntityChangedEventArgs<IOrder>(order));
        return order;
    }

    private Order FindOrder(Guid id) =>
        _orders.TryGetValue(id, out var order) ? order : throw new EntityNotFoundException($"Заказ {id} не найден.");
}
