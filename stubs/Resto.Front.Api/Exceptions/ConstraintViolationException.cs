// Стенд: iikoFront Resto.Front.Api V8.
using System;

namespace Resto.Front.Api.Exceptions;

/// <summary>Изменение нарушает ограничения терминала.</summary>
public class ConstraintViolationException : Exception
{
    public ConstraintViolationException(string message) : base(message)
    {
    }
}
