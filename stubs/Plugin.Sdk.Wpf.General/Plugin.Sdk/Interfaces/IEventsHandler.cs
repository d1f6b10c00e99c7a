// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — обработчик событий терминала.
using System;

namespace Plugin.Sdk.Interfaces;

/// <summary>Обработчик событий терминала; живёт, пока работает плагин.</summary>
public interface IEventsHandler : IDisposable
{
}
