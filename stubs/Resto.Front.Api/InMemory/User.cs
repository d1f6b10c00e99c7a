// Стенд: iikoFront Resto.Front.Api V8.
using Resto.Front.Api.Data.Security;

namespace Resto.Front.Api.InMemory;

internal sealed class User : IUser
{
    public string Pin { get; set; }
    public bool IsAdmin { get; set; }
}
