/*
 * Checks that the plugin registers nothing until the terminal starts it, and that it then adds one
 * order-edit button, five plugin menu buttons in a fixed order, and a resolvable Toppen check-in
 * service.
 */
using Plugin.App.Services.SailPlay;
using Xunit;

namespace Plugin.Tests;

public class StartTests
{
    [Fact]
    public void HostRefusesLicenceAndPluginStartsBehindIt()
    {
        using var terminal = new Terminal();

        // Loading through the host before Start returns a text containing this number and
        // registers no menu buttons.
        Assert.Contains("21016318", terminal.Host.LoadPlugin(typeof(EntryPoint)));
        Assert.Empty(terminal.Host.PluginsMenuButtons);

        terminal.Start();

        Assert.Equal(new[] { "Лояльность" }, terminal.Host.OrderEditButtons);
        Assert.Equal(new[]
        {
            "Конфигурация SailPlay", "Оплата без кассира. Настройка сканнера.", "Яндекс Пэй (Быстрая оплата): Настройка",
            "Тест ExternalData", "Отправка номенклатуры SailPlay"
        }, terminal.Host.PluginsMenuButtons);
        Assert.NotNull(terminal.Resolve<IToppenCheckinService>());
    }
}
