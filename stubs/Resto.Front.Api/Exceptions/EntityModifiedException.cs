// Стенд: iikoFront Resto.Front.Api V8.
using System;

namespace Resto.Front.Api.Exceptions;

/// <summary>Сущность изменена после того, как была прочитана.</summary>
public class EntityModifiedException : Exception
{
    public EntityModifiedException(string message) : base(message)
    {
    }
}
