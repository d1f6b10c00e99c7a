/*
 * Links an order's iiko client to a SailPlay guest. The client is the one behind the order's first
 * customer id. Its main phone (or first phone) and its card number feed GetUserData, which asks
 * SailPlay by phone first and falls back to the card. AddUser works the other way: it finds an
 * iiko client whose normalized phone or card matches the guest, or creates one, and puts it on the
 * order in a single edit session.
 */
using System;
using System.Linq;
using Clients.SailPlay.Models;
using Plugin.App.Enums;
using Plugin.App.Extensions;
using Plugin.App.Interfaces;
using Resto.Front.Api;
using Resto.Front.Api.Data.Brd;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Security;
using Serilog;

namespace Plugin.App.Services.IikoFront;

/// <summary>
/// Гость заказа: клиент iiko и гость SailPlay
/// </summary>
public class OrderUserService : IOrderUserService
{
    private readonly IOperationService _operationService;
    private readonly ISailPlayUserService _sailPlayUserService;
    private readonly ICredentials _credentials;
    private readonly ILogger _logger;

    public OrderUserService(IOperationService operationService, ISailPlayUserService sailPlayUserService,
        ICredentials credentials, ILogger logger)
    {
        _operationService = operationService;
        _sailPlayUserService = sailPlayUserService;
        _credentials = credentials;
        _logger = logger;
    }

    /// <summary>Основной телефон клиента заказа</summary>
    public string GetUserPhone(IOrder order)
    {
        var phones = GetOrderClient(order)?.Phones;
        // Prefers the phone flagged IsMain and otherwise takes the first listed one. No client or
        // no phones gives null.
        return (phones?.FirstOrDefault(p => p.IsMain) ?? phones?.FirstOrDefault())?.Value;
    }

    /// <summary>Карта клиента заказа</summary>
    public string GetUserCard(IOrder order) => GetOrderClient(order)?.CardNumber;

    /// <summary>Гость SailPlay клиента заказа: по телефону, иначе по карте; null — нет</summary>
    public UserData GetUserData(IOrder order, bool forceRefreshCache = false)
    {
        var phone = GetUserPhone(order);
        var card = GetUserCard(order);
        // The card lookup runs only when there is no phone or the phone lookup returns null.
        return (string.IsNullOrWhiteSpace(phone) ? null : _sailPlayUserService.GetUserDataByPhone(phone))
               ?? (string.IsNullOrWhiteSpace(card) ? null : _sailPlayUserService.GetUserData(card));
    }

    /// <summary>Находит клиента iiko по телефону или карте гостя (или создаёт его) и ставит его в заказ</summary>
    public void AddUser(IOrder order, UserData userData, CheckInType checkinType, IOperationService operationService,
        bool checkInByHand)
    {
        // A null operation service falls back to the injected one. Every later call in this method
        // uses the same instance.
        operationService ??= _operationService;
        // Both sides are compared after NormalizePhone, so "8 (999) 123-45-67" and "+79991234567"
        // both become 79991234567 and match.
        var phone = userData.Phone.NormalizePhone();
        var card = userData.OriginUserId;
        // Phone matching applies only when the guest phone has digits. Card matching applies only
        // when the card is non-empty. The first match in GetClients order wins.
        var client = operationService.GetClients().FirstOrDefault(c =>
            (phone.Length > 0 && (c.Phones?.Any(p => p.Value.NormalizePhone() == phone) ?? false))
            || (!string.IsNullOrEmpty(card) && c.CardNumber == card));

        // Re-reads the order by id, so the client check and the edit both work on this operation
        // service's current copy.
        order = operationService.GetOrderById(order.Id);
        var current = GetOrderClient(order, operationService);
        // If the matching client is already the order's client, nothing is submitted.
        if (client != null && current?.Id == client.Id)
        {
            return;
        }

        var session = operationService.CreateEditSession();
        // With no matching client, a new one is created in the session. Its name is the trimmed
        // first and last name, else the raw phone, else the card. The phone is stored as entered
        // and marked main.
        var stub = client ?? session.CreateClient(Guid.NewGuid(),
            $"{userData.FirstName} {userData.LastName}".Trim() is { Length: > 0 } name ? name : userData.Phone ?? card,
            phone.Length > 0 ? new[] { new PhoneDto { Value = userData.Phone, IsMain = true } } : Array.Empty<PhoneDto>(),
            card);
        // The current client is removed in the same session, so the new client replaces it.
        if (current != null)
        {
            session.RemoveClientFromOrder(current, order);
        }

        session.AddClientToOrder(stub, order);
        // Nothing changes in the order until SubmitChanges runs. Creating, removing and adding are
        // committed together using the injected credentials.
        operationService.SubmitChanges(session, _credentials);
        _logger.Information("[Guest] Гость {Phone}/{Card} ({Type}, вручную: {ByHand}) добавлен в заказ №{Number}",
            userData.Phone, card, checkinType, checkInByHand, order.Number);
    }

    public bool OrderHasClient(IOrder order, IOperationService operationService = null) => throw new NotSupportedException();

    /// <summary>Клиент iiko заказа; null — нет</summary>
    public IClient GetOrderClient(IOrder order, IOperationService operationService = null) =>
        order?.CustomerIds?.Count > 0 ? (operationService ?? _operationService).TryGetClientById(order.CustomerIds[0]) : null;

    public void DeleteUser(IOrder order, IOperationService operationService) => throw new NotSupportedException();
}
