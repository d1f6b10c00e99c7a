/*
 * Checks how the plugin's configuration behaves when read and saved through
 * RemoteConfigurationService<SailPlayPluginConfig>. Each test starts its own Terminal, optionally
 * seeded with configuration JSON, and resolves services from it; `using` disposes the Terminal at
 * the end. The tests cover four things: default values when no file exists, pushing the store
 * department id to the terminal service on save, rewriting legacy values (an http server, Yandex
 * Pay fields outside CashRegister) and writing them back to disk, and choosing the theme from
 * DarkMode.
 */
using System.IO;
using Newtonsoft.Json;
using Plugin.App.Models.Configs;
using Plugin.App.Services;
using Plugin.Sdk.Services;
using TerminalService.Sdk.Interfaces;
using TerminalService.Sdk.Services;
using YandexPay.Sdk.Enums;
using Xunit;

namespace Plugin.Tests;

public class ConfigurationTests
{
    [Fact]
    public void DefaultsWithoutFileAndDepartmentIdSentOnSave()
    {
        // Started without JSON, so Get has no file to read and must return defaults.
        using var terminal = new Terminal().Start();
        var configuration = terminal.Resolve<RemoteConfigurationService<SailPlayPluginConfig>>();

        var config = configuration.Get();
        // Expected defaults are the https SailPlay server, DarkMode on, and
        // RangeCountCharCardNumber as the string "10".
        Assert.Equal(("https://sailplay.ru", true, "10"), (config.FirstSailPlayAccount.Server, config.DarkMode, config.RangeCountCharCardNumber));

        config.FirstSailPlayAccount.StoreDepartmentId = "dep-42";
        configuration.Save(config);
        // The cast works only because Terminal registers InMemoryTerminalService as
        // ITerminalService. Save is expected to copy StoreDepartmentId into the attribute
        // "SailPlay.StoreDepartment.Id" before it returns.
        Assert.Equal("dep-42", ((InMemoryTerminalService)terminal.Resolve<ITerminalService>()).Attributes["SailPlay.StoreDepartment.Id"]);
    }

    [Fact]
    public void HttpServerBecomesHttpsAndYandexTokenMovesToCashRegister()
    {
        // Seed in the legacy layout: an http server, and token and branch directly under
        // YaPayConfig with no CashRegister object.
        using var terminal = new Terminal("{\"FirstSailPlayAccount\":{\"Server\":\"http://sp.example\"},\"YaPayConfig\":{\"AuthorizationToken\":\"tok\",\"BranchId\":\"b1\"}}").Start();

        var config = terminal.Resolve<RemoteConfigurationService<SailPlayPluginConfig>>().Get();

        Assert.Equal("https://sp.example", config.FirstSailPlayAccount.Server);
        // Token and branch must reappear under CashRegister, and the missing ApiVersion must come
        // out as V1.
        Assert.Equal(("tok", "b1", YPayApiVersion.V1), (config.YaPayConfig.CashRegister.AuthorizationToken, config.YaPayConfig.CashRegister.BranchId, config.YaPayConfig.ApiVersion));
        // The rewritten file may land after Get returns, so Eventually polls for up to 5 s. A read
        // that throws while the file is being written counts as "not yet", and `?.` covers a file
        // that still has no CashRegister.
        Assert.True(Eventually.True(() => JsonConvert.DeserializeObject<SailPlayPluginConfig>(File.ReadAllText(terminal.ConfigPath)).YaPayConfig.CashRegister?.AuthorizationToken == "tok"));
    }

    [Fact]
    public void ThemeFollowsDarkMode()
    {
        // The default DarkMode gives the "Dark" theme and an explicit false gives "Light". Each
        // Terminal is disposed before the next one starts.
        using (var dark = new Terminal().Start())
            Assert.Equal("Dark", dark.Resolve<SimpleResourceService>().ThemeName);
        using (var light = new Terminal("{\"DarkMode\":false}").Start())
            Assert.Equal("Light", light.Resolve<SimpleResourceService>().ThemeName);
    }
}
