// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — класс плагина, который создаёт EntryPointWpfV8.
using System.Collections.Generic;
using Autofac;

namespace Plugin.Sdk.Interfaces;

public interface IFrontPlugin
{
    Dictionary<string, string> GetTags(IComponentContext context);
    void Configuration(ContainerBuilder builder);
    void Stop(IContainer container);
}
