// Стенд: iikoFront Resto.Front.Api V8.
using System;

namespace Resto.Front.Api.Data.Security;

public interface IUser
{
    Guid Id { get; }
    string Name { get; }
}
