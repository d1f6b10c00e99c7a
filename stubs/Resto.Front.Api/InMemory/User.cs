// Стенд: iikoFront Resto.Front.Api V8.
using System;
using Resto.Front.Api.Data.Security;

namespace Resto.Front.Api.InMemory;

internal sealed class User : IUser
{
    public Guid Id { get; } = Guid.NewGuid();
    public string Name { get; set; }
    public string Pin { get; set; }
    public bool IsAdmin { get; set; }
}
