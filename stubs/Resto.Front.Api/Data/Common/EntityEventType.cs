// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Common;

public enum EntityEventType
{
    Created,
    Updated,
    Removed
}
