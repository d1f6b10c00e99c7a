// Стенд: iikoFront Resto.Front.Api V8.
using System;
using System.Collections.Generic;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Brd;
using Resto.Front.Api.Editors.Stubs;

namespace Resto.Front.Api.Editors;

public interface IEditSession
{
    INewOrderProductItemStub AddOrderProductItem(decimal amount, IProduct product, IOrderStub order, IOrderGuestItemStub guest, IProductSize productSize = null);
    INewOrderProductItemStub AddOrderProductItem(Guid id, decimal amount, IProduct product, IOrderStub order, IOrderGuestItemStub guest, IProductSize productSize);

    void AddOrderModifierItem(int amount, IProduct product, IProductGroup group, IOrderStub order, IOrderItemStub parent);
    void AddOrderModifierItem(Guid id, int amount, IProduct product, IProductGroup group, IOrderStub order, IOrderItemStub parent);
    INewOrderCompoundItemStub AddOrderCompoundItem(IProduct product, IOrderStub order, IOrderGuestItemStub guest, IProductSize productSize);
    INewOrderCompoundItemComponentStub AddPrimaryComponent(Guid id, IProduct product, IOrderStub order, INewOrderCompoundItemStub compoundItem);
    INewOrderCompoundItemComponentStub AddSecondaryComponent(Guid id, IProduct product, IOrderStub order, INewOrderCompoundItemStub compoundItem);
    void DeleteOrderItem(IOrderStub order, IOrderItemStub orderItem);
    void ChangeOrderItemComment(string comment, IOrderStub order, IOrderCookingItemStub orderItem);
    IClientStub CreateClient(Guid id, string name, IEnumerable<PhoneDto> phones, string cardNumber);
    void AddClientToOrder(IClientStub client, IOrderStub order);
    void RemoveClientFromOrder(IClientStub client, IOrderStub order);

    void AddOrderExternalData(string key, string value, bool isPublic, IOrderStub order);
    void DeleteOrderExternalData(string key, IOrderStub order);
}
