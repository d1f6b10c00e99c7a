// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — расширения логгера.
using Serilog;

namespace Plugin.Sdk.Extensions;

/// <summary>Расширения логгера Serilog.</summary>
public static class LoggerExtensions
{
    /// <summary>Тот же логгер, помеченный свойством WithoutSentry: такие записи в Sentry не отправляются.</summary>
    public static ILogger WithoutSentry(this ILogger logger) => logger.ForContext("WithoutSentry", true);
}
