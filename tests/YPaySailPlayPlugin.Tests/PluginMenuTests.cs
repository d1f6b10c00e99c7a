/*
 * Exercises the plugins menu buttons: the SailPlay configurator behind an administrator PIN,
 * saving the scanner port, editing the Yandex Pay settings, keeping Yandex Pay secrets out of the
 * log, the ExternalData debug button, and removing and restoring the loyalty button when the
 * plugin is switched off and on. Host.Answers queues the text or PIN for each prompt in the order
 * the prompts appear. SavedConfig reads the file on disk, so these checks see what was actually
 * written.
 */
using System.IO;
using System.Linq;
using Autofac;
using Moq;
using Newtonsoft.Json;
using Plugin.App.EventsHandlers;
using Plugin.App.Interfaces;
using Plugin.App.Models.Configs;
using Plugin.Sdk.Interfaces;
using Plugin.Sdk.Services;
using Plugin.Sdk.Wpf;
using Resto.Front.Api.UI;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using Xunit;

namespace Plugin.Tests;

public class PluginMenuTests
{
    /// <summary>
    /// Throws if nothing has been written yet, so it is called only after a save is expected.
    /// </summary>
    private static SailPlayPluginConfig SavedConfig(Terminal terminal) =>
        JsonConvert.DeserializeObject<SailPlayPluginConfig>(File.ReadAllText(terminal.ConfigPath));

    [Fact]
    public void SailPlayConfiguratorOpensForAdministratorOnly()
    {
        using var terminal = new Terminal().Start();
        var views = new Mock<IViewService>();
        using var scope = PluginContext.Container.BeginLifetimeScope(b => b.RegisterInstance(views.Object).As<IViewService>());
        using var handler = new PluginButtonHandler(scope);

        terminal.Host.PressPluginsMenuButton("Конфигурация SailPlay");
        views.Verify(v => v.ShowSailPlayConfigurator(It.IsAny<IViewManager>()), Times.Never);
        // No PIN was queued, so the configurator stays closed and the administrator error popup is
        // shown.
        Assert.Contains(("Ошибка", "Для конфигурации плагина необходимо использовать пин код пользователя с правами администратора."), terminal.Host.Popups);

        terminal.Host.AddUser("1234", true);
        // Answers the PIN prompt with the administrator's PIN added just above.
        terminal.Host.Answers.Enqueue("1234");
        terminal.Host.PressPluginsMenuButton("Конфигурация SailPlay");
        views.Verify(v => v.ShowSailPlayConfigurator(terminal.Host), Times.Once);
    }

    [Fact]
    public void ScannerPortIsSavedAndCancelSavesNothing()
    {
        using var terminal = new Terminal().Start();

        terminal.Host.PressPluginsMenuButton("Оплата без кассира. Настройка сканнера.");
        // With no answer queued, no port is entered and nothing may be written.
        Assert.False(File.Exists(terminal.ConfigPath));

        terminal.Host.Answers.Enqueue("COM7");
        terminal.Host.PressPluginsMenuButton("Оплата без кассира. Настройка сканнера.");
        // The save is read back right away, without polling.
        Assert.Equal("COM7", SavedConfig(terminal).YaPayConfig.SerialPortName);
    }

    [Fact]
    public void YandexPayValuesAreSavedAndBlankServerKept()
    {
        using var terminal = new Terminal("{\"YaPayConfig\":{\"Server\":\"https://pay.example\"}}").Start();

        foreach (var answer in new[] { "token-1", "branch-2", "ORD", "soft-3", " " })
            terminal.Host.Answers.Enqueue(answer);
        terminal.Host.PressPluginsMenuButton("Яндекс Пэй (Быстрая оплата): Настройка");

        var saved = SavedConfig(terminal).YaPayConfig;
        Assert.Equal(("token-1", "branch-2", "ORD", "soft-3", "https://pay.example"),
            (saved.AuthorizationToken, saved.BranchId, saved.OrderPrefix, saved.SoftwareAuthorization, saved.Server));

        foreach (var answer in new[] { "token-1", "branch-2", "ORD", "soft-3", "https://new.example" })
            terminal.Host.Answers.Enqueue(answer);
        terminal.Host.PressPluginsMenuButton("Яндекс Пэй (Быстрая оплата): Настройка");
        // A non-blank server replaces the stored one.
        Assert.Equal("https://new.example", SavedConfig(terminal).YaPayConfig.Server);
    }

    [Fact]
    public void YandexPaySecretsStayOutOfLog()
    {
        using var terminal = new Terminal().Start();
        var sink = new Mock<ILogEventSink>();
        using var scope = PluginContext.Container.BeginLifetimeScope(b =>
            b.RegisterInstance(new LoggerConfiguration().WriteTo.Sink(sink.Object).CreateLogger()).As<ILogger>());
        using var handler = new PluginButtonHandler(scope);

        foreach (var answer in new[] { "token-1", "branch-2", "ORD", "soft-3", " " })
            terminal.Host.Answers.Enqueue(answer);
        terminal.Host.PressPluginsMenuButton("Яндекс Пэй (Быстрая оплата): Настройка");

        // Joins the rendered text of every event the sink received.
        var logged = string.Join("\n", sink.Invocations.Select(i => ((LogEvent)i.Arguments[0]).RenderMessage()));
        Assert.Contains("branch-2", logged);
        Assert.DoesNotContain("token-1", logged);
        // The branch id may appear in the log; the authorization token and the software
        // authorization must not.
        Assert.DoesNotContain("soft-3", logged);
    }

    [Fact]
    public void ExternalDataTestKeepsOnlyNewestKeyOnNewestOrder()
    {
        using var terminal = new Terminal().Start();
        var data = terminal.Resolve<IExternalDataService>();
        const string button = "Тест ExternalData";

        terminal.Host.PressPluginsMenuButton(button);
        Assert.Equal("Не найдено ни одного заказа.", terminal.Host.Popups.Last().Message);

        // The older order is one hour older, so the button must pick the newest one.
        terminal.Host.CreateOrder(System.DateTime.Now.AddHours(-1));
        var newest = terminal.Host.CreateOrder();
        terminal.Host.PressPluginsMenuButton(button);
        // After two presses, the order is expected to hold only the second public key with a
        // "public-2-" value, and the popup must list the removed first key.
        terminal.Host.PressPluginsMenuButton(button);

        var order = terminal.Host.GetOrderById(newest.Id);
        Assert.Null(data.GetOrderExternalData("debug.external.public1", order));
        Assert.StartsWith("public-2-", data.GetOrderExternalData("debug.external.public2", order));
        Assert.Contains("Удалены: debug.external.public1", terminal.Host.Popups.Last().Message);

        terminal.Host.RemoveOrder(order);
        terminal.Host.PressPluginsMenuButton(button);
        // Once the remembered order is gone, the next press resets the debug state and reports it.
        Assert.Equal("Зафиксированный заказ не найден. Тест сброшен.", terminal.Host.Popups.Last().Message);
    }

    [Fact]
    public void TurningPluginOffAndOnRemovesAndRestoresLoyaltyButton()
    {
        using var terminal = new Terminal().Start();
        var configuration = terminal.Resolve<RemoteConfigurationService<SailPlayPluginConfig>>();

        var config = configuration.Get();
        config.PluginDisabled = true;
        configuration.Save(config);
        // The button disappears after the save, not during it, so it is polled; re-enabling with
        // the same config object must bring it back.
        Assert.True(Eventually.True(() => !terminal.Host.OrderEditButtons.Contains("Лояльность")));

        config.PluginDisabled = false;
        configuration.Save(config);
        Assert.True(Eventually.True(() => terminal.Host.OrderEditButtons.Contains("Лояльность")));
    }
}
