/*
 * Connects guest-screen state to terminal events for as long as the handler lives. The constructor
 * registers the context service once. It then pushes each changed order into that service and
 * caches the latest screen name under Constants.IikoCurrentScreenKey. Both subscriptions share one
 * CompositeDisposable, so disposing the handler ends both.
 */
using System;
using System.Reactive.Disposables;
using LazyCache;
using Microsoft.Extensions.Caching.Memory;
using Plugin.App.Interfaces;
using Plugin.Sdk.Attributes;
using Plugin.Sdk.Interfaces;
using Resto.Front.Api;
using Serilog;

namespace Plugin.App.EventsHandlers;

/// <summary>
/// Подключает данные гостевого экрана к терминалу: регистрирует внешние операции,
/// обновляет контекст при изменении заказа и запоминает текущий экран iiko
/// </summary>
[Precreation]
public sealed class GuestScreenContextHandler : IEventsHandler
{
    /// <summary>
    /// Holds the OrderChanged and ScreenChanged subscriptions, so Dispose releases them together.
    /// </summary>
    private readonly CompositeDisposable _subscription = new();

    public GuestScreenContextHandler(IGuestScreenContextService contextService, INotificationService notificationService,
        IAppCache appCache, ILogger logger)
    {
        contextService.Register();

        notificationService.OrderChanged
            .Subscribe(args =>
            {
                // A failed update is logged and caught here, so the exception never reaches the
                // OrderChanged source and later orders are still processed.
                try
                {
                    contextService.UpdateContext(args.Entity);
                }
                catch (Exception e)
                {
                    logger.Error(e, "[GuestScreen] Не удалось обновить контекст заказа {Id}", args.Entity?.Id);
                }
            })
            .DisposeWith(_subscription);

        // A null screen is cached as an empty string. Each change overwrites the previous entry,
        // and the default entry options set no expiration.
        notificationService.ScreenChanged
            .Subscribe(screen => appCache.Add(Constants.IikoCurrentScreenKey, screen ?? string.Empty, new MemoryCacheEntryOptions()))
            .DisposeWith(_subscription);
    }

    public void Dispose() => _subscription.Dispose();
}
