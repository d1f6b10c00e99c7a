// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Common;

public sealed class EntityChangedEventArgs<T>
{
    public EntityChangedEventArgs(T entity) => Entity = entity;

    public T Entity { get; }
}
