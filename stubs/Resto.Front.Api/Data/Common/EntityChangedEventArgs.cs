// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Common;

/// <summary>Уведомление об изменении сущности: её новое состояние и вид изменения.</summary>
public sealed class EntityChangedEventArgs<T>
{
    public EntityChangedEventArgs(T entity, EntityEventType eventType)
    {
        Entity = entity;
        EventType = eventType;
    }

    public T Entity { get; }

    public EntityEventType EventType { get; }
}
