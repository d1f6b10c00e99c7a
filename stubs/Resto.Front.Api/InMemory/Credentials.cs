// Стенд: iikoFront Resto.Front.Api V8.
using Resto.Front.Api.Data.Security;

namespace Resto.Front.Api.InMemory;

internal sealed class Credentials : ICredentials
{
    public Credentials(User user) => User = user;

    public User User { get; }
}
