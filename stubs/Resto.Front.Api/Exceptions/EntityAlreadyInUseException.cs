// Стенд: iikoFront Resto.Front.Api V8.
using System;

namespace Resto.Front.Api.Exceptions;

public class EntityAlreadyInUseException : Exception
{
    public EntityAlreadyInUseException(string message) : base(message)
    {
    }
}
