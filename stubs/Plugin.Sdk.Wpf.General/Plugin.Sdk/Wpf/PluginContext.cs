// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — контейнер запущенного плагина.
using Autofac;

namespace Plugin.Sdk.Wpf;

public static class PluginContext
{
    public static IContainer Container { get; set; }
}
