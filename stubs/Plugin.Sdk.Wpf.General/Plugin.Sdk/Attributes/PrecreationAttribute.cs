// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — пометка обработчиков, создаваемых при старте.
using System;

namespace Plugin.Sdk.Attributes;

/// <summary>Обработчик событий создаётся сразу при запуске плагина.</summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class PrecreationAttribute : Attribute
{
}
