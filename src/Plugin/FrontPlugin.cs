/*
 * Builds the plugin's Autofac registrations in Configuration. It registers a shared LazyCache
 * cache, singleton check-in, split, screen-context and integration services, HTTP clients for
 * SailPlay, Payload and Toppen, the external data service, config objects drawn from
 * RemoteConfigurationService<SailPlayPluginConfig>, the iikoWaiter integration and Yandex Pay.
 * Config objects are read from the remote configuration service when they are resolved, and the
 * Toppen config is memoised in the instance field _config. GetTags returns an empty dictionary and
 * Stop does nothing.
 */
using System;
using System.Collections.Generic;
using Autofac;
using Clients.Payload.Client;
using Clients.Payload.Interfaces;
using Clients.SailPlay.Clients;
using Clients.SailPlay.Interfaces;
using Clients.SailPlay.Models;
using Clients.SailPlay.Services;
using Clients.Toppen.Clients;
using Clients.Toppen.Interfaces;
using Clients.Toppen.Models;
using LazyCache;
using Plugin.App.Helpers;
using Plugin.App.Interfaces;
using Plugin.App.Models.Configs;
using Plugin.App.Services;
using Plugin.App.Services.IikoFront;
using Plugin.App.Services.Integrations;
using Plugin.App.Services.IikoWaiter;
using Plugin.App.Services.SailPlay;
using Plugin.Sdk.Interfaces;
using Plugin.Sdk.Models.CacheOptions;
using Plugin.Sdk.Services;
using Server.IikoWaiter.Extensions;
using YandexPay.Sdk.DependencyInjection.Autofac;
using YandexPay.Sdk.Enums;
using YandexPay.Sdk.Interfaces;
using YandexPay.Sdk.Models;
using YandexPay.Sdk.Processors;

namespace Plugin;

/// <summary>
/// Класс плагина
/// </summary>
public class FrontPlugin : IFrontPlugin
{
    /// <summary>
    /// Filled on the first ToppenConfig resolve and reused afterwards; the SailPlay account
    /// registration does not use it.
    /// </summary>
    private SailPlayPluginConfig _config;

    /// <inheritdoc />
    public Dictionary<string, string> GetTags(IComponentContext context)
    {
        return new Dictionary<string, string>();
    }

    /// <inheritdoc />
    public void Configuration(ContainerBuilder builder)
    {
        RegisterAppCache(builder);
        RegisterSingletonServices(builder);
        RegisterHttpClients(builder);
        RegisterExternalData(builder);
        RegisterPluginConfigs(builder);
        RegisterIikoWaiter(builder);
        RegisterYandexPay(builder);
    }

    private static void RegisterAppCache(ContainerBuilder builder)
    {
        builder.Register(_ => new CachingService()).As<IAppCache>().SingleInstance();
    }

    private static void RegisterSingletonServices(ContainerBuilder builder)
    {
        // AutoActivate builds these two singletons when the container is built rather than on
        // first request.
        builder.RegisterType<ToppenCheckinService>().As<IToppenCheckinService>().SingleInstance().AutoActivate();
        builder.RegisterType<QuickCheckinService>().As<IQuickCheckinService>().SingleInstance().AutoActivate();
        builder.RegisterType<OrderSplitService>().As<IOrderSplitService>().SingleInstance();
        builder.RegisterType<GuestScreenContextService>().As<IGuestScreenContextService>().SingleInstance();
        builder.RegisterType<SailPlayEndpointStateService>().As<ISailPlayEndpointStateService>().SingleInstance();
        builder.RegisterType<VtbIntegrationService>().AsSelf().SingleInstance();
    }

    private static void RegisterHttpClients(ContainerBuilder builder)
    {
        // No lifetime is given, so Autofac's default instance-per-dependency applies and every
        // resolve creates a new client.
        builder.RegisterType<PromocodeClient>().As<IPromocodeClient>();
        builder.RegisterType<PurchaseClient>().As<IPurchaseClient>();
        builder.RegisterType<SenderClient>().As<ISenderClient>();
        builder.RegisterType<BasketClient>().As<IBasketClient>();
        builder.RegisterType<LoginClient>().As<ILoginClient>();
        builder.RegisterType<UserClient>().As<IUserClient>();
        builder.RegisterType<PayloadClient>().As<IPayloadClient>();
        builder.RegisterType<ToppenClient>().As<IToppenClient>();
    }

    private static void RegisterExternalData(ContainerBuilder builder)
    {
        // Because the service is a singleton, this handler runs once and sets absolute, public
        // cache options as the default.
        builder.RegisterType<ExternalDataService>().As<IExternalDataService>().SingleInstance().OnActivated(x =>
        {
            x.Instance.DefaultExternalDataCacheOptions =
                new ExternalDataCacheOptions { CacheType = CacheType.Absolute, IsPublic = true };
        });
    }

    private void RegisterPluginConfigs(ContainerBuilder builder)
    {
        // InstancePerDependency makes every resolve call Get again, so each consumer receives
        // FirstSailPlayAccount from the config as read at that moment.
        builder.Register(context =>
        {
            var config = context.Resolve<RemoteConfigurationService<SailPlayPluginConfig>>();
            return config.Get().FirstSailPlayAccount;
        }).As<SailPlayConfig>().InstancePerDependency();

        // The delegate runs on every resolve, but once _config is set the remote config is not
        // read again, so later changes to ToppenConfig are not seen. The lambda captures this
        // plugin instance, which holds the memoised config.
        builder.Register(context =>
        {
            if (_config == null)
            {
                var config = context.Resolve<RemoteConfigurationService<SailPlayPluginConfig>>();
                _config = config.Get();
            }

            return _config.ToppenConfig;
        }).AsSelf();
    }

    private static void RegisterIikoWaiter(ContainerBuilder builder)
    {
        builder.AddIikoWaiter<IikoWaiterIntegrationService>();
        // AutoActivate creates the config service at container build time.
        builder.RegisterType<IikoWaiterConfigService>().AsSelf().SingleInstance().AutoActivate();
    }

    private static void RegisterYandexPay(ContainerBuilder builder)
    {
        builder.RegisterType<QuickCheckinTransformer>().As<IStringTransformer>();

        // The factory is a singleton. Each call of the returned function resolves the config
        // service from the captured scope, sets ApiVersion to V4 on YaPayConfig and then returns
        // YaPayConfig.
        builder.Register<Func<YPayConfiguration>>(ctx =>
            {
                // Берём скоуп завершения, чтобы Resolve не привязался к "текущему" сабскоупу
                var scope = ctx.Resolve<ILifetimeScope>();

                return () =>
                {
                    var rc = scope.Resolve<RemoteConfigurationService<SailPlayPluginConfig>>();
                    rc.Get().YaPayConfig.ApiVersion = YPayApiVersion.V4;
                    return rc.Get().YaPayConfig;
                };
            })
            .SingleInstance();

        builder.RegisterModule<YandexPayModules>();
        // Its assembly is also the one EntryPoint scans for event handlers.
        builder.RegisterType<YPayPaymentProcessor>().AsSelf().SingleInstance();
    }

    /// <inheritdoc />
    public void Stop(IContainer container)
    {
    }
}
