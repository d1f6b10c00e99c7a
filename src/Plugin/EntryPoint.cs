/*
 * Sets up the plugin's entry point: it supplies a logger configuration and, before the base
 * container build, registers every IEventsHandler type from the Yandex Pay SDK assembly as a
 * singleton, except ScreenChangeHandler. When each handler instance is activated, it is added to
 * Subscription and its type name is logged. If adding it throws, the error is logged and
 * swallowed, so activation of that handler still completes.
 */
using System;
using System.Reflection;
using Autofac;
using Autofac.Core;
using Plugin.App.Services;
using Plugin.Sdk;
using Plugin.Sdk.Interfaces;
using Resto.Front.Api.Attributes;
using Serilog;

namespace Plugin;

/// <summary>
/// Точка входа в плагин
/// </summary>
[PluginLicenseModuleId(21016318)]
public sealed class EntryPoint : EntryPointWpfV8<FrontPlugin, GeneralConstantsService>
{
    /// <inheritdoc />
    protected override LoggerConfiguration GetLoggerConfiguration()
    {
        // A bare configuration: no sinks or minimum level are set here.
        return new LoggerConfiguration();
    }

    /// <inheritdoc />
    public override ContainerBuilder PreBuild(ContainerBuilder builder, Assembly assembly)
    {
        builder
            .RegisterAssemblyTypes(typeof(YandexPay.Sdk.Processors.YPayPaymentProcessor).Assembly)
            .Where(t => typeof(IEventsHandler).IsAssignableFrom(t))
            .Except<YandexPay.Sdk.EventHandlers.ScreenChangeHandler>()
            .SingleInstance()
            .OnActivated(args =>
            {
                var logger = args.Context.Resolve<ILogger>();
                // The Where filter admits only IEventsHandler types, so this cast does not yield
                // null and the null-forgiving uses hold.
                var handler = args.Instance as IEventsHandler;
                try
                {
                    Subscription.Add(handler!);
                    logger.Information("Handler {HandlerName} was registered.", handler!.GetType().Name);
                }
                catch (Exception e)
                {
                    logger.Error(e, e.Message);
                }
            });

        return base.PreBuild(builder, assembly);
    }
}
