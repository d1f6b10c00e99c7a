// Стенд: iikoFront Resto.Front.Api V8.
using System;

namespace Resto.Front.Api.Exceptions;

public class EntityNotFoundException : Exception
{
    public EntityNotFoundException(string message) : base(message)
    {
    }
}
