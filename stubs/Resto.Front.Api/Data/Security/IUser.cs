// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Security;

public interface IUser
{
}
