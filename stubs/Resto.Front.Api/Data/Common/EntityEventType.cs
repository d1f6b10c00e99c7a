// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Common;

/// <summary>Вид изменения сущности.</summary>
public enum EntityEventType
{
    Created,
    Updated,
    Removed
}
