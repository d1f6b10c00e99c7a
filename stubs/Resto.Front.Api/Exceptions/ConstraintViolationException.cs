// Стенд: iikoFront Resto.Front.Api V8.
using System;

namespace Resto.Front.Api.Exceptions;

public class ConstraintViolationException : Exception
{
    public ConstraintViolationException(string message) : base(message)
    {
    }
}
