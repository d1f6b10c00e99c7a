// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — класс плагина, который создаёт EntryPointWpfV8.
using System.Collections.Generic;
using Autofac;

namespace Plugin.Sdk.Interfaces;

/// <summary>Плагин: регистрирует свои службы и останавливается вместе с терминалом.</summary>
public interface IFrontPlugin
{
    Dictionary<string, string> GetTags(IComponentContext context);
    void Configuration(ContainerBuilder builder);
    void Stop(IContainer container);
}
