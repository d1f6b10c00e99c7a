// Стенд: iikoFront Resto.Front.Api V8.
using System;
using System.Collections.Generic;
using System.Linq;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Brd;
using Resto.Front.Api.Editors;
using Resto.Front.Api.Editors.Stubs;
using Resto.Front.Api.Exceptions;

namespace Resto.Front.Api.InMemory;

internal sealed class EditSession : IEditSession
{
    private readonly FrontHost _host;

    public EditSession(FrontHost host) => _host = host;

    public List<(IOrderStub Order, bool CheckRevision, Action<Order> Apply)> Changes { get; } = new();
    public List<Client> NewClients { get; } = new();

    public void Change(IOrderStub order, Action<Order> apply, bool checkRevision = true) =>
        Changes.Add((order ?? throw new ArgumentNullException(nameof(order)), checkRevision, apply));

    public INewOrderProductItemStub AddOrderProductItem(decimal amount, IProduct product, IOrderStub order, IOrderGuestItemStub guest, IProductSize productSize = null) =>
        AddOrderProductItem(Guid.NewGuid(), amount, product, order, guest, productSize);

    /// <summary>
    /// In this stub, productSize is ignored and the guest is only checked to exist, so the item
    /// always costs product.Price and is tied to no guest. The real API records both the chosen
    /// size and the guest on the new item.
    /// </summary>
    public INewOrderProductItemStub AddOrderProductItem(Guid id, decimal amount, IProduct product, IOrderStub order, IOrderGuestItemStub guest, IProductSize productSize)
    {
        Change(order, o => o.Items.Add(new ProductItem { Id = id, Product = Checked(o, product, guest), Amount = amount, Price = product.Price }));
        return new NewStub(id);
    }

    public void AddOrderModifierItem(int amount, IProduct product, IProductGroup group, IOrderStub order, IOrderItemStub parent) =>
        AddOrderModifierItem(Guid.NewGuid(), amount, product, group, order, parent);

    /// <summary>
    /// In this stub, id is ignored because ModifierItem has no id. In the real API, the new
    /// modifier item takes the given id.
    /// </summary>
    public void AddOrderModifierItem(Guid id, int amount, IProduct product, IProductGroup group, IOrderStub order, IOrderItemStub parent) =>
        Change(order, o =>
        {
            var entry = o.Entry(parent.Id);
            var dish = entry.Product;
            var maximum = group == null
                ? dish.SimpleModifiers.FirstOrDefault(m => m.Product.Id == product?.Id)?.MaximumAmount
                : dish.GroupModifiers.FirstOrDefault(g => g.ProductGroup.Id == group.Id)?.Items.FirstOrDefault(m => m.Product.Id == product?.Id)?.MaximumAmount;
            if (maximum == null || amount < 1 || amount > maximum)
                throw new ConstraintViolationException($"Модификатор «{product?.Name}» в количестве {amount} нельзя добавить к блюду «{dish.Name}».");
            entry.Modifiers.Add(new ModifierItem { Product = product, Amount = amount });
        });

    /// <summary>
    /// In this stub, productSize is ignored, so the compound item is always priced at
    /// product.Price. The real API records the chosen size on the new item.
    /// </summary>
    public INewOrderCompoundItemStub AddOrderCompoundItem(IProduct product, IOrderStub order, IOrderGuestItemStub guest, IProductSize productSize)
    {
        var id = Guid.NewGuid();
        Change(order, o =>
        {
            if (Checked(o, product, guest).Template == null)
                throw new ConstraintViolationException($"Блюдо «{product.Name}» не составное: у него нет шаблона.");
            o.Items.Add(new CompoundItem { Id = id, Product = product, Amount = 1, Price = product.Price });
        });
        return new NewStub(id);
    }

    public INewOrderCompoundItemComponentStub AddPrimaryComponent(Guid id, IProduct product, IOrderStub order, INewOrderCompoundItemStub compoundItem)
    {
        Change(order, o => Compound(o, compoundItem).Primary = new CompoundComponent { Id = id, Product = product });
        return new NewStub(id);
    }

    public INewOrderCompoundItemComponentStub AddSecondaryComponent(Guid id, IProduct product, IOrderStub order, INewOrderCompoundItemStub compoundItem)
    {
        Change(order, o => Compound(o, compoundItem).Secondary = new CompoundComponent { Id = id, Product = product });
        return new NewStub(id);
    }

    public void DeleteOrderItem(IOrderStub order, IOrderItemStub orderItem) =>
        Change(order, o => o.Items.Remove(o.Item(orderItem.Id)));

    public void ChangeOrderItemComment(string comment, IOrderStub order, IOrderCookingItemStub orderItem) =>
        Change(order, o => o.Item(orderItem.Id).Comment = comment);

    public IClientStub CreateClient(Guid id, string name, IEnumerable<PhoneDto> phones, string cardNumber)
    {
        NewClients.Add(new Client { Id = id, Name = name, Phones = (phones ?? Enumerable.Empty<PhoneDto>()).ToList(), CardNumber = cardNumber });
        return new NewStub(id);
    }

    public void AddClientToOrder(IClientStub client, IOrderStub order) =>
        Change(order, o =>
        {
            if (_host.TryGetClientById(client.Id) == null && NewClients.All(c => c.Id != client.Id))
                throw new EntityNotFoundException($"Клиент {client.Id} не найден.");
            if (!o.CustomerIds.Contains(client.Id))
                o.CustomerIds.Add(client.Id);
        });

    public void RemoveClientFromOrder(IClientStub client, IOrderStub order) =>
        Change(order, o => o.CustomerIds.Remove(client.Id));

    /// <summary>
    /// In this stub, isPublic is ignored and only the key and value are stored. The real API keeps
    /// the flag with the data.
    /// </summary>
    public void AddOrderExternalData(string key, string value, bool isPublic, IOrderStub order) =>
        Change(order, o => o.ExternalData[key] = value, checkRevision: false);

    public void DeleteOrderExternalData(string key, IOrderStub order) =>
        Change(order, o => o.ExternalData.Remove(key), checkRevision: false);

    private static IProduct Checked(Order order, IProduct product, IOrderGuestItemStub guest)
    {
        if (order.Guests.All(g => g.Id != guest?.Id))
            throw new EntityNotFoundException($"В заказе №{order.Number} нет гостя {guest?.Id}.");
        return product ?? throw new ArgumentNullException(nameof(product));
    }

    private static CompoundItem Compound(Order order, IOrderItemStub item) =>
        order.Item(item.Id) as CompoundItem ?? throw new ConstraintViolationException($"Позиция {item.Id} не составная.");
}
