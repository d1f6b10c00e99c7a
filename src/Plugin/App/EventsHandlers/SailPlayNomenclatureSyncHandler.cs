/*
 * Starts a SailPlay nomenclature upload in two ways: from a plugin-menu button, or when the
 * terminal service creates a "send_sailplay_nomenclature" task. Both ways end in one method that
 * posts start and finish notifications around ISailPlayBasketService.SendNomenclature and logs any
 * exception. The menu path first checks that the plugin is enabled and the user has admin rights,
 * then runs the upload on a thread-pool task. The terminal path runs the upload on the calling
 * thread and then reports the task complete.
 */
#region

using System;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using Autofac;
using Plugin.App.Interfaces;
using Plugin.App.Models;
using Plugin.App.Models.Configs;
using Plugin.Sdk.Attributes;
using Plugin.Sdk.Extensions;
using Plugin.Sdk.Interfaces;
using Plugin.Sdk.Services;
using Plugin.Sdk.Wpf.Extensions;
using Plugin.Sdk.Wpf.Interfaces;
using Resto.Front.Api;
using Resto.Front.Api.UI;
using Serilog;
using TerminalService.Sdk.Enums;
using TerminalService.Sdk.Interfaces;
using TerminalService.Sdk.Models.Terminals;

#endregion

namespace Plugin.App.EventsHandlers;

[Precreation]
public sealed class SailPlayNomenclatureSyncHandler : IEventsHandler
{
    private readonly CompositeDisposable _subscription = [];
    private readonly IOperationService _operations;
    private readonly IDialogService _dialogService;
    private readonly ISailPlayBasketService _basketService;
    private readonly ILogger _logger;
    private readonly ITerminalService _terminalService;
    private readonly RemoteConfigurationService<SailPlayPluginConfig> _configurationService;

    public SailPlayNomenclatureSyncHandler(ILifetimeScope lifetimeScope)
    {
        _operations = lifetimeScope.Resolve<IOperationService>();
        _dialogService = lifetimeScope.Resolve<IDialogService>();
        _basketService = lifetimeScope.Resolve<ISailPlayBasketService>();
        _logger = lifetimeScope.Resolve<ILogger>();
        _terminalService = lifetimeScope.Resolve<ITerminalService>();

        _configurationService = lifetimeScope.Resolve<RemoteConfigurationService<SailPlayPluginConfig>>();
        //Настройки плагина.
        _operations.AddButtonToPluginsMenu("Отправка номенклатуры SailPlay", SendSailPlayNomenclature)
            .DisposeWith(_subscription);

        // This path checks neither PluginDisabled nor admin rights; the upload runs whenever the
        // terminal creates the task.
        _terminalService.SubscribeTaskCreated<object>("send_sailplay_nomenclature", SendSailPlayNomenclature);
    }

    private void SendSailPlayNomenclature(TerminalTask<object> task)
    {
        // The inner method catches its own exceptions, so the task is reported as Completed even
        // when the upload failed.
        SendSailPlayNomenclature();
        //комплитим таск в терминал мне, иначе он сам себя запустит после переконекта.
        _terminalService.TaskCompleteAsync(task.Id, TerminalTaskStatus.Completed, new { });
    }

    private void SendSailPlayNomenclature()
    {
        try
        {
            // The finish notification is posted only when SendNomenclature returns normally; on an
            // exception only the error log entry is written.
            _operations.AddNotificationMessage("Запущена синхронизация номенклатуры.");
            _basketService.SendNomenclature();
            _operations.AddNotificationMessage("Завершена синхронизация номенклатуры.");
        }
        catch (Exception e)
        {
            _logger.Error(e, e.Message);
        }
    }

    private void SendSailPlayNomenclature((IViewManager ViewManager, IReceiptPrinter ReceiptPrinter) arg)
    {
        // The disabled check comes before the admin check, so a disabled plugin reports that
        // reason even to non-admins.
        if (_configurationService.Get().PluginDisabled)
        {
            _dialogService.ShowNotification("Ошибка", "Для отправки номенклатуры необходимо включить плагин SailPlay в конфигурации.", "Назад");
            return;
        }
        try
        {
            if (arg.ViewManager.CheckAdminPermission())
            {
                // Runs in the background so the menu click returns at once; failures inside are
                // logged by the inner method and not seen by this try block.
                Task.Run(() => SendSailPlayNomenclature());
            }
            else
            {
                _dialogService.ShowNotification("Ошибка", "Для отправки номенклатуры необходимо использовать пин код пользователя с правами администратора.", "Назад");
            }
        }
        catch (Exception e)
        {
            _logger.Error(e, e.Message);
        }
    }

    public void Dispose()
    {
        _subscription.Dispose();
        GC.SuppressFinalize(this);
    }
}
