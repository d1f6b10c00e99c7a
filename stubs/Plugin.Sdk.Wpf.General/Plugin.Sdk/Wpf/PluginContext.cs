// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — контейнер запущенного плагина.
using Autofac;

namespace Plugin.Sdk.Wpf;

/// <summary>Контейнер зависимостей запущенного плагина (для окон, которые создаёт WPF).</summary>
public static class PluginContext
{
    public static IContainer Container { get; set; }
}
