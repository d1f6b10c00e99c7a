// Стенд: iikoFront Resto.Front.Api V8.
using System;

namespace Resto.Front.Api.Exceptions;

public class EntityModifiedException : Exception
{
    public EntityModifiedException(string message) : base(message)
    {
    }
}
