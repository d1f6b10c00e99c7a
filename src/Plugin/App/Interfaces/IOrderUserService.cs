/*
 * Contract linking a loyalty guest to an order. It reads the phone, card or user data, optionally
 * forcing a cache refresh. It attaches a user with its check-in type and a by-hand flag, and it
 * removes the user. The client queries take an optional operation service.
 */
using Clients.SailPlay.Models;
using Plugin.App.Enums;
using Resto.Front.Api;
using Resto.Front.Api.Data.Brd;
using Resto.Front.Api.Data.Orders;

namespace Plugin.App.Interfaces
{
    public interface IOrderUserService
    {
        string GetUserPhone(IOrder order);
        string GetUserCard(IOrder order);
        UserData GetUserData(IOrder order, bool forceRefreshCache = false);
        void AddUser(IOrder order,
            UserData userData,
            CheckInType checkinType,
            IOperationService operationService,
            bool checkInByHand);

        void DeleteUser(IOrder order, IOperationService operationService);
        bool OrderHasClient(IOrder order, IOperationService operationService = null);
        IClient GetOrderClient(IOrder order, IOperationService operationService = null);
    }
}
