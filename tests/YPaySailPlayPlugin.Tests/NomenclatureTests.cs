/*
 * Covers sending the menu to the SailPlay basket through the plugins menu button and through the
 * "send_sailplay_nomenclature" terminal task. Product groups become basket categories whose SKU is
 * the group Guid, and products carry their number, name, price and group Guid. The button is
 * refused unless the plugin is enabled and an administrator is logged in. Terminal tasks are
 * processed by the time CreateTask returns, and are expected to send only products that changed.
 */
using System;
using System.Linq;
using Plugin.App.Models.Configs;
using Plugin.Sdk.Services;
using TerminalService.Sdk.Enums;
using TerminalService.Sdk.Interfaces;
using TerminalService.Sdk.Services;
using Xunit;

namespace Plugin.Tests;

public class NomenclatureTests
{
    private const string Button = "Отправка номенклатуры SailPlay";

    [Fact]
    public void AdministratorSendsNomenclatureToSailPlayBasket()
    {
        using var terminal = new Terminal().Start();
        var pizza = terminal.Host.AddProductGroup("Пицца");
        terminal.Host.AddProduct("P-1", "Маргарита", 450m, pizza);
        // AddUser with true creates an administrator. Logging in with it is what lets the button
        // run.
        terminal.Host.LogIn(terminal.Host.AddUser("1234", true));

        terminal.Host.PressPluginsMenuButton(Button);

        // Sync finishes in the background and ends with this notification, so it is polled.
        Assert.True(Eventually.True(() => terminal.Host.Messages.Contains(("Notification", "Завершена синхронизация номенклатуры."))));
        // The category SKU is the group's Guid as a string, and the product's CategorySku must use
        // the same value.
        Assert.Equal(("Пицца", pizza.Id.ToString()), (terminal.SailPlay.BasketCategories.Single().Name, terminal.SailPlay.BasketCategories.Single().Sku));
        var product = terminal.SailPlay.BasketProducts.Single();
        Assert.Equal(("P-1", "Маргарита", 450m, pizza.Id.ToString()), (product.Sku, product.Name, product.Price, product.CategorySku));
    }

    [Fact]
    public void DisabledPluginAndCashierAreRefused()
    {
        using var terminal = new Terminal().Start();
        terminal.Host.AddProduct("P-1", "Маргарита", 450m);

        terminal.Host.PressPluginsMenuButton(Button);
        // No user is logged in, so the administrator check refuses first.
        Assert.Equal("Для отправки номенклатуры необходимо использовать пин код пользователя с правами администратора.", terminal.Host.Popups.Last().Message);

        var configuration = terminal.Resolve<RemoteConfigurationService<SailPlayPluginConfig>>();
        var config = configuration.Get();
        config.PluginDisabled = true;
        configuration.Save(config);
        terminal.Host.PressPluginsMenuButton(Button);
        // The second press is still without an administrator, yet gets the plugin message. The
        // disabled-plugin check therefore runs before the administrator check.
        Assert.Equal("Для отправки номенклатуры необходимо включить плагин SailPlay в конфигурации.", terminal.Host.Popups.Last().Message);
        // Neither refused press sent anything.
        Assert.Empty(terminal.SailPlay.BasketProducts);
    }

    [Fact]
    public void TerminalTaskSendsOnlyChangedNomenclatureAndIsCompleted()
    {
        using var terminal = new Terminal().Start();
        terminal.Host.AddProduct("P-1", "Маргарита", 450m);
        var tasks = (InMemoryTerminalService)terminal.Resolve<ITerminalService>();

        // The second task runs with nothing changed. The third runs after P-2 is added, and the
        // basket must end with P-1 and P-2 once each.
        var first = tasks.CreateTask<object>("send_sailplay_nomenclature", new { });
        tasks.CreateTask<object>("send_sailplay_nomenclature", new { });
        terminal.Host.AddProduct("P-2", "Пепперони", 520m);
        tasks.CreateTask<object>("send_sailplay_nomenclature", new { });

        // No polling is used here, so the task must be marked Completed before CreateTask returns.
        Assert.Equal(TerminalTaskStatus.Completed, tasks.TaskStatuses[first.Id]);
        Assert.Equal(new[] { "P-1", "P-2" }, terminal.SailPlay.BasketProducts.Select(p => p.Sku));
    }
}
