// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — класс плагина, который создаёт iikoFront.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Autofac;
using Plugin.Sdk.Attributes;
using Plugin.Sdk.Interfaces;
using Plugin.Sdk.Models;
using Plugin.Sdk.Services;
using Plugin.Sdk.Wpf;
using Plugin.Sdk.Wpf.Interfaces;
using Plugin.Sdk.Wpf.Services;
using Resto.Front.Api;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.UI;
using Serilog;
using TerminalService.Sdk.Interfaces;
using TerminalService.Sdk.Services;

namespace Plugin.Sdk;

public abstract class EntryPointWpfV8<TPlugin, TConstants> : IDisposable
    where TPlugin : IFrontPlugin, new()
    where TConstants : IGeneralConstantsService
{
    private readonly TPlugin _plugin = new();
    private readonly IContainer _container;

    protected EntryPointWpfV8()
    {
        var host = FrontHost.Current ?? throw new InvalidOperationException("Терминал не запущен.");
        Logger = GetLoggerConfiguration().CreateLogger();

        var builder = new ContainerBuilder();
        builder.RegisterInstance(host.Operations).As<IOperationService>().ExternallyOwned();
        builder.RegisterInstance(host.Notifications).As<INotificationService>().ExternallyOwned();
        builder.RegisterInstance(host.ViewManager).As<IViewManager>().ExternallyOwned();
        builder.RegisterInstance(host.ReceiptPrinter).As<IReceiptPrinter>().ExternallyOwned();
        builder.RegisterInstance(host.Credentials).As<ICredentials>().ExternallyOwned();
        builder.RegisterInstance(new GeneralTerminalInfo { ConfigFolder = host.ConfigFolder });
        builder.RegisterInstance(Logger).As<ILogger>();
        builder.RegisterType<TConstants>().As<IGeneralConstantsService>().SingleInstance();
        builder.RegisterType<DialogService>().As<IDialogService>().SingleInstance();
        builder.RegisterType<ExternalDataService>().As<IExternalDataService>().SingleInstance();
        builder.Register(c => c.Resolve<IExternalDataService>()).As<ISafeExternalDataService>();
        builder.RegisterType<AssortmentService>().As<IAssortmentService>().SingleInstance();
        builder.RegisterType<InMemoryTerminalService>().As<ITerminalService>().SingleInstance();

        var assembly = GetType().Assembly;
        PreBuild(builder, assembly);
        _plugin.Configuration(builder);
        _container = builder.Build();
        PluginContext.Container = _container;

        foreach (var type in LoadableTypes(assembly).Where(t => typeof(IEventsHandler).IsAssignableFrom(t)
                     && t.IsDefined(typeof(PrecreationAttribute), false)))
        {
            Subscription.Add((IEventsHandler)_container.Resolve(type));
            Logger.Information("Обработчик {Handler} создан", type.Name);
        }
    }

    private ILogger Logger { get; }

    protected abstract LoggerConfiguration GetLoggerConfiguration();

    public virtual ContainerBuilder PreBuild(ContainerBuilder builder, Assembly assembly)
    {
        foreach (var type in LoadableTypes(assembly).Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition
                     && !typeof(Delegate).IsAssignableFrom(t) && !t.IsDefined(typeof(CompilerGeneratedAttribute), false)
                     && t.GetConstructors().Length > 0))
        {
            var registration = builder.RegisterType(type).AsSelf().AsImplementedInterfaces().SingleInstance();
            for (var baseType = type.BaseType; baseType != null; baseType = baseType.BaseType)
            {
                if (baseType.IsGenericType && baseType.GetGenericTypeDefinition() == typeof(RemoteConfigurationService<>))
                    registration.As(baseType);
            }
        }
        return builder;
    }

    private static IEnumerable<Type> LoadableTypes(Assembly assembly)
    {
        Type[] types;
        try
        {
            types = assembly.GetTypes();
        }
        catch (ReflectionTypeLoadException e)
        {
            types = e.Types.Where(t => t != null).ToArray();
        }
        return types.Where(t =>
        {
            try
            {
                t.GetInterfaces();
                typeof(IDisposable).IsAssignableFrom(t);
                foreach (var constructor in t.GetConstructors()) constructor.GetParameters();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        });
    }

    public void Dispose()
    {
        _plugin.Stop(_container);
        Subscription.DisposeAll();
        _container.Dispose();
        if (PluginContext.Container == _container) PluginContext.Container = null;
    }
}
