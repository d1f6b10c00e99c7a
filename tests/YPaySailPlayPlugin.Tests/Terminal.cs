using System;
using System.IO;
using Autofac;
using Clients.Payload.Client;
using Clients.SailPlay.Services;
using Plugin.App.Interfaces;
using Plugin.App.Services.SailPlay;
using Plugin.Sdk.Wpf;
using Resto.Front.Api;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Plugin.Tests;

/// <summary>
/// Терминал в памяти с плагином, запущенным так, как его запустил бы iikoFront после выданной лицензии.
/// </summary>
public sealed class Terminal : IDisposable
{
    /// <summary>
    /// A fresh folder per terminal, so a config file written by one test never reaches another.
    /// </summary>
    private readonly string _folder = Path.Combine(Path.GetTempPath(), "ypsp-tests-" + Guid.NewGuid().ToString("N"));

    public Terminal(string configJson = null)
    {
        Directory.CreateDirectory(_folder);
        if (configJson != null)
            File.WriteAllText(Path.Combine(_folder, "sailplay_plugin_config.json"), configJson);
        // SailPlayServer.Current, PayloadClient.Store and PluginContext.Container are static. That
        // is why both stores are reset here and why test parallelization is disabled for the
        // assembly.
        SailPlayServer.Current = SailPlay = new SailPlayServer();
        PayloadClient.Store.Clear();
        Host = new FrontHost(_folder);
    }

    public FrontHost Host { get; }
    public SailPlayServer SailPlay { get; }
    public EntryPoint Plugin { get; private set; }
    public string ConfigPath => Path.Combine(_folder, "sailplay_plugin_config.json");

    /// <summary>Загрузка плагина за проверкой лицензии.</summary>
    public Terminal Start()
    {
        Plugin = new EntryPoint();
        return this;
    }

    public T Resolve<T>() => PluginContext.Container.Resolve<T>();

    /// <summary>
    /// Окна под Mono не открываются: сканеры чекина пересоздаются в области с записывающим IViewService,
    /// а созданные плагином отписываются от сканера.
    /// </summary>
    public ILifetimeScope WithViews(IViewService views)
    {
        ((IDisposable)Resolve<IQuickCheckinService>()).Dispose();
        Resolve<IToppenCheckinService>().Dispose();
        var scope = PluginContext.Container.BeginLifetimeScope(b =>
        {
            b.RegisterInstance(views).As<IViewService>();
            b.RegisterType<QuickCheckinService>().As<IQuickCheckinService>().SingleInstance();
            b.RegisterType<ToppenCheckinService>().As<IToppenCheckinService>().SingleInstance();
        });
        // Resolving it here creates the scoped instance before any scan arrives.
        scope.Resolve<IToppenCheckinService>();
        return scope;
    }

    public void Dispose()
    {
        // Plugin is null when Start was never called. The folder is deleted together with its
        // config file.
        Plugin?.Dispose();
        Directory.Delete(_folder, true);
    }
}
