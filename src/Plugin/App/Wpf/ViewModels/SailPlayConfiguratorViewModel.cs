/*
 * Edits the SailPlay account and four plugin switches through the configuration service. The
 * constructor copies the current configuration into bindable properties, using an empty account
 * for display when none is set. Save reads the configuration again, writes the edited fields onto
 * that object and saves the whole object, so settings this window does not show keep their stored
 * values. On success the window goes back; on failure it stays open with a message.
 */
using System;
using System.Reactive;
using Clients.SailPlay.Models;
using Plugin.App.Models.Configs;
using Plugin.Sdk.Services;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Serilog;

namespace Plugin.App.Wpf.ViewModels;

/// <summary>
/// VM окна конфигурации SailPlay: учётная запись и переключатели плагина
/// </summary>
public class SailPlayConfiguratorViewModel : ReactiveObject, IRoutableViewModel
{
    private readonly RemoteConfigurationService<SailPlayPluginConfig> _configurationService;
    private readonly ILogger _logger;

    public SailPlayConfiguratorViewModel(
        IScreen screen,
        RemoteConfigurationService<SailPlayPluginConfig> configurationService,
        ILogger logger)
    {
        HostScreen = screen;
        _configurationService = configurationService;
        _logger = logger;

        var config = configurationService.Get();
        // A missing account is replaced here only for display; the configuration object is not
        // changed until Save.
        var account = config.FirstSailPlayAccount ?? new SailPlayConfig();
        Server = account.Server;
        PinCode = account.PinCode;
        StoreDepartmentId = account.StoreDepartmentId;
        StoreDepartmentKey = account.StoreDepartmentKey;
        PluginDisabled = config.PluginDisabled;
        SkipActionChoice = config.SkipActionChoice;
        DarkMode = config.DarkMode;
        IsBonusesUse = config.IsBonusesUse;

        // Saving is enabled only with a non-blank server, so Save can trim Server directly. The
        // other account fields may be null and are saved as empty strings.
        SaveCommand = ReactiveCommand.Create(Save,
            this.WhenAnyValue(x => x.Server, v => !string.IsNullOrWhiteSpace(v)));
        CloseCommand = ReactiveCommand.Create(() => HostScreen.Back());
    }

    public string UrlPathSegment => "SailPlayConfigurator";

    public IScreen HostScreen { get; }

    /// <summary>Сервер SailPlay</summary>
    [Reactive]
    public string Server { get; set; }

    /// <summary>PIN-код</summary>
    [Reactive]
    public string PinCode { get; set; }

    /// <summary>Id точки продаж (store department id)</summary>
    [Reactive]
    public string StoreDepartmentId { get; set; }

    /// <summary>Ключ точки продаж (store department key)</summary>
    [Reactive]
    public string StoreDepartmentKey { get; set; }

    /// <summary>Плагин выключен</summary>
    [Reactive]
    public bool PluginDisabled { get; set; }

    /// <summary>Не показывать выбор действия, если у заказа есть гость</summary>
    [Reactive]
    public bool SkipActionChoice { get; set; }

    /// <summary>Тёмная тема</summary>
    [Reactive]
    public bool DarkMode { get; set; }

    /// <summary>Разрешено списание баллов</summary>
    [Reactive]
    public bool IsBonusesUse { get; set; }

    /// <summary>Сообщение кассиру</summary>
    [Reactive]
    public string MessageText { get; set; }

    /// <summary>Сохранить конфигурацию и закрыть окно</summary>
    public ReactiveCommand<Unit, Unit> SaveCommand { get; }

    /// <summary>Закрыть без сохранения</summary>
    public ReactiveCommand<Unit, Unit> CloseCommand { get; }

    private void Save()
    {
        try
        {
            var config = _configurationService.Get();
            // When the configuration has no account, ??= stores a new one on it, so the edits
            // below land in the object that gets saved.
            var account = config.FirstSailPlayAccount ??= new SailPlayConfig();
            account.Server = Server.Trim();
            account.PinCode = PinCode?.Trim() ?? "";
            account.StoreDepartmentId = StoreDepartmentId?.Trim() ?? "";
            account.StoreDepartmentKey = StoreDepartmentKey?.Trim() ?? "";
            config.PluginDisabled = PluginDisabled;
            config.SkipActionChoice = SkipActionChoice;
            config.DarkMode = DarkMode;
            config.IsBonusesUse = IsBonusesUse;
            // The log entry and message follow the save, and Back runs only after both.
            _configurationService.Save(config);
            _logger?.Information("Конфигурация SailPlay сохранена: сервер {Server}, точка {StoreDepartmentId}", account.Server, account.StoreDepartmentId);
            MessageText = "Конфигурация сохранена.";
            HostScreen.Back();
        }
        catch (Exception e)
        {
            // An exception from reading, saving or going back is logged and shown, and the edited
            // values stay in the form for another try.
            _logger?.Error(e, "Не удалось сохранить конфигурацию SailPlay");
            MessageText = "Не удалось сохранить конфигурацию.";
        }
    }
}
