// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — расширения для интервалов времени.
using System;

namespace Plugin.Sdk.Extensions;

public static class TimeSpanExtensions
{
    public static TimeSpan Milliseconds(this int value) => TimeSpan.FromMilliseconds(value);
}
