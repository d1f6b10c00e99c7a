// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — пометка обработчиков, создаваемых при старте.
using System;

namespace Plugin.Sdk.Attributes;

[AttributeUsage(AttributeTargets.Class)]
public sealed class PrecreationAttribute : Attribute
{
}
