// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Common;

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
