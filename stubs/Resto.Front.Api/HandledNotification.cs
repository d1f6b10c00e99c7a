// Стенд: iikoFront Resto.Front.Api V8.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;

namespace Resto.Front.Api;

public sealed class HandledNotification<T>
{
    private readonly List<Func<T, bool>> _handlers = new();

    public IDisposable Subscribe(Func<T, bool> handler)
    {
        lock (_handlers)
            _handlers.Add(handler);
        return Disposable.Create(() =>
        {
            lock (_handlers)
                _handlers.Remove(handler);
        });
    }

    internal bool Raise(T args)
    {
        Func<T, bool>[] handlers;
        lock (_handlers)
            handlers = _handlers.ToArray();
        return handlers.Any(handler => handler(args));
    }
}
