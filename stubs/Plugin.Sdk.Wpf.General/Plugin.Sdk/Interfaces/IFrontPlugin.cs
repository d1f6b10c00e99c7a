// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — класс плагина, который создаёт EntryPointWpfV8.
using Autofac;

namespace Plugin.Sdk.Interfaces;

public interface IFrontPlugin
{
    void Configuration(ContainerBuilder builder);
    void Stop(IContainer container);
}
