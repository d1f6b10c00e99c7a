// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — обработчик событий терминала.
using System;

namespace Plugin.Sdk.Interfaces;

public interface IEventsHandler : IDisposable
{
}
