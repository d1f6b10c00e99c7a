// Стенд: iikoFront Resto.Front.Api V8.
using System;

namespace Resto.Front.Api.Exceptions;

/// <summary>Сущность (заказ, продукт, позиция) не найдена.</summary>
public class EntityNotFoundException : Exception
{
    public EntityNotFoundException(string message) : base(message)
    {
    }
}
