/*
 * Drives the plugin's WPF view models without opening windows. Each test starts a terminal seeded
 * with one guest, gets a view model through the resolved IViewService or builds one directly, sets
 * its properties as a user would, runs its command synchronously, and then checks the order, the
 * fake SailPlay server or the saved config file.
 */
using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using Clients.SailPlay.Enums;
using Clients.SailPlay.Models;
using Newtonsoft.Json;
using Plugin.App.Interfaces;
using Plugin.App.Models.Configs;
using Plugin.App.Wpf.ViewModels;
using Plugin.Sdk.Services;
using ReactiveUI;
using Serilog;
using Xunit;

namespace Plugin.Tests;

public class ScreenTests
{
    /// <summary>
    /// A minimal IScreen whose RoutingState records where a view model navigates next.
    /// </summary>
    private sealed class Screen : IScreen
    {
        public RoutingState Router { get; } = new();
    }

    /// <summary>
    /// Blocks until the command's observable completes, so the assertions run after its effects.
    /// </summary>
    private static void Run(ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> command) => command.Execute().Wait();

    /// <summary>
    /// Seeds a guest whose phone, OriginUserId and first and last names the tests look up or expect
    /// back.
    /// </summary>
    private static Terminal WithGuest()
    {
        var terminal = new Terminal();
        terminal.SailPlay.Users.Add(new UserData { Id = 1, OriginUserId = "1234567890", Phone = "79991112233", FirstName = "Анна", LastName = "Петрова" });
        return terminal.Start();
    }

    [Fact]
    public void GuestCheckinPutsGuestFoundByPhoneOnOrderAndRefusesMalformedValue()
    {
        using var terminal = WithGuest();
        var screen = new Screen();
        var order = terminal.Host.CreateOrder();
        var checkin = (GuestCheckinViewModel)terminal.Resolve<IViewService>().NavigateToGuestCheckin(screen, terminal.Host, terminal.Host, order, _ => { });
        var canCheckin = false;
        // Tracks CanExecute: it is false before any value is entered and true once text such as
        // "12ab" is set, even though running the command on that text only sets a warning.
        checkin.CheckinCommand.CanExecute.Subscribe(x => canCheckin = x);

        Assert.False(canCheckin);
        checkin.Value = "12ab";
        Assert.True(canCheckin);
        Run(checkin.CheckinCommand);
        Assert.Equal("Неверный номер телефона или карты.", checkin.WarningText);

        // A phone written with spaces, brackets and dashes still finds the guest stored as
        // "79991112233". The client gets the first and last name joined by a space, and the router
        // moves on to the loyalty view.
        checkin.Value = "+7 (999) 111-22-33";
        Run(checkin.CheckinCommand);
        var client = terminal.Host.TryGetClientById(terminal.Host.GetOrderById(order.Id).CustomerIds.Single());
        Assert.Equal("Анна Петрова", client.Name);
        Assert.IsType<LoyaltyViewModel>(screen.Router.GetCurrentViewModel());
    }

    [Fact]
    public void AnonymousPromocodeAddsFoundCodeAndReportsMissingOne()
    {
        using var terminal = WithGuest();
        terminal.SailPlay.Promocodes.Add(new Promocode { Code = "PROMO", IsAvailable = true });
        var order = terminal.Host.CreateOrder();
        var promocodes = (AnonymousPromocodeViewModel)terminal.Resolve<IViewService>().NavigateToAnonymousPromocode(new Screen(), terminal.Host, terminal.Host, order);

        // "NOPE" is not on the fake server, so the last popup reports it missing; "PROMO" is then
        // added to the order.
        promocodes.Promocode = "NOPE";
        Run(promocodes.AddPromocodeCommand);
        Assert.Equal("Промокод не был найден.", terminal.Host.Popups.Last().Message);

        promocodes.Promocode = "PROMO";
        Run(promocodes.AddPromocodeCommand);
        Assert.Equal(new[] { "PROMO" }, terminal.Resolve<IOrderPromocodeService>().GetPromocodes(terminal.Host.GetOrderById(order.Id)));
    }

    [Fact]
    public void ConfiguratorSavesEnteredAccountAndSwitches()
    {
        using var terminal = WithGuest();
        // Properties set before Save become the first SailPlay account plus SkipActionChoice in
        // the JSON file at ConfigPath, which is read back here with Newtonsoft.
        var configurator = new SailPlayConfiguratorViewModel(new Screen(), terminal.Resolve<RemoteConfigurationService<SailPlayPluginConfig>>(), terminal.Resolve<ILogger>())
        {
            Server = "https://sp.example", PinCode = "1111", StoreDepartmentId = "dep-1", StoreDepartmentKey = "key-1", SkipActionChoice = true
        };

        Run(configurator.SaveCommand);

        var saved = JsonConvert.DeserializeObject<SailPlayPluginConfig>(File.ReadAllText(terminal.ConfigPath));
        Assert.Equal(("https://sp.example", "1111", "dep-1", "key-1", true),
            (saved.FirstSailPlayAccount.Server, saved.FirstSailPlayAccount.PinCode, saved.FirstSailPlayAccount.StoreDepartmentId, saved.FirstSailPlayAccount.StoreDepartmentKey, saved.SkipActionChoice));
    }

    [Fact]
    public void SecondaryUserEditorSavesGuestDataToSailPlay()
    {
        using var terminal = WithGuest();
        var order = terminal.Host.CreateOrder();
        var user = terminal.Resolve<ISailPlayUserService>().GetUserDataByPhone("79991112233");
        // The guest is attached as a phone check-in, so the editor opened on the re-read order
        // starts prefilled with the SailPlay names.
        terminal.Resolve<IOrderUserService>().AddUser(order, user, App.Enums.CheckInType.Phone, terminal.Host, true);
        var editor = (SecondaryUserEditorViewModel)terminal.Resolve<IViewService>().NavigateToSecondaryUserEditor(new Screen(), terminal.Host, terminal.Host, terminal.Host.GetOrderById(order.Id));
        Assert.Equal(("Анна", "Петрова"), (editor.FirstName, editor.LastName));

        editor.FirstName = "Анастасия";
        // The date entered as day.month.year "01.02.1990" is stored on the server as "1990-02-01",
        // and IsMale false is stored as Gender.Female.
        editor.BirthDate = "01.02.1990";
        editor.IsMale = false;
        Run(editor.SaveCommand);

        var guest = terminal.SailPlay.Users.Single();
        Assert.Equal(("Анастасия", "1990-02-01", Gender.Female), (guest.FirstName, guest.BirthDate, guest.Sex));
    }
}
