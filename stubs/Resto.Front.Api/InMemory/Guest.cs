// Стенд: iikoFront Resto.Front.Api V8.
using System;
using Resto.Front.Api.Data.Orders;

namespace Resto.Front.Api.InMemory;

internal sealed class Guest : IOrderGuestItem
{
    public Guid Id { get; } = Guid.NewGuid();
}
