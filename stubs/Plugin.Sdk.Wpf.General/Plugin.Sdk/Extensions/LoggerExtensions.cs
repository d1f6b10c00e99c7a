// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — расширения логгера.
using Serilog;

namespace Plugin.Sdk.Extensions;

public static class LoggerExtensions
{
    public static ILogger WithoutSentry(this ILogger logger) => logger.ForContext("WithoutSentry", true);
}
