// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — обработчики, живущие до остановки плагина.
using System;
using System.Collections.Generic;

namespace Plugin.Sdk;

public static class Subscription
{
    private static readonly List<IDisposable> Handlers = new();

    public static void Add(IDisposable handler)
    {
        if (handler == null) throw new ArgumentNullException(nameof(handler));
        lock (Handlers)
        {
            if (!Handlers.Contains(handler)) Handlers.Add(handler);
        }
    }

    internal static void DisposeAll()
    {
        IDisposable[] handlers;
        lock (Handlers)
        {
            handlers = Handlers.ToArray();
            Handlers.Clear();
        }
        foreach (var handler in handlers) handler.Dispose();
    }
}
