/*
 * Contract that adds a commented product carrying the guest's user data to an order, and deletes
 * it, using the caller's operation service.
 */
using Clients.SailPlay.Models;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;

namespace Plugin.App.Interfaces
{
    public interface IOrderProductCommentService
    {
        void AddCommentedProductToOrder(IOperationService operationService, IOrder order, UserData userData);

        void DeleteCommentedProductFromOrder(IOrder order, IOperationService operationService);
    }
}
