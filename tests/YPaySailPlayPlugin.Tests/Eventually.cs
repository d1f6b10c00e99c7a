using System;
using System.Threading;

namespace Plugin.Tests;

/// <summary>Ждёт условия не дольше нескольких секунд (троттлинг и отложенное сохранение плагина).</summary>
public static class Eventually
{
    public static bool True(Func<bool> condition, int seconds = 5)
    {
        // Polls every 50 ms, so 5 seconds gives 100 polls.
        for (var i = 0; i < seconds * 20; i++)
        {
            if (Holds(condition)) return true;
            Thread.Sleep(50);
        }
        // The last check is not wrapped, so an exception that keeps recurring reaches the test.
        return condition();
    }

    // Файл конфигурации может читаться в момент записи: такое чтение — ещё «нет».
    private static bool Holds(Func<bool> condition)
    {
        try
        {
            return condition();
        }
        catch (Exception)
        {
            return false;
        }
    }
}
