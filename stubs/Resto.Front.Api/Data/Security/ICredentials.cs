// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Security;

/// <summary>Полномочия пользователя, от имени которого вносятся изменения.</summary>
public interface ICredentials
{
}
