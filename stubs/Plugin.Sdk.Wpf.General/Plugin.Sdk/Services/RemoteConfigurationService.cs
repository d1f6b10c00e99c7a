// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — конфигурация плагина в файле терминала.
using System;
using System.IO;
using System.Reactive.Subjects;
using LazyCache;
using Newtonsoft.Json;
using Plugin.Sdk.Models;
using Serilog;
using TerminalService.Sdk.Interfaces;

namespace Plugin.Sdk.Services;

public abstract class RemoteConfigurationService<T> where T : class
{
    private readonly ITerminalService _terminalService;
    private readonly GeneralTerminalInfo _terminalInfo;
    private readonly Subject<T> _changed = new();
    private readonly object _lock = new();
    private T _current;

    protected RemoteConfigurationService(ITerminalService terminalService, GeneralTerminalInfo terminalInfo,
        IAppCache appCache, ILogger logger)
    {
        _terminalService = terminalService;
        _terminalInfo = terminalInfo;
        Logger = logger;
    }

    protected ILogger Logger { get; }

    protected abstract string ConfigFileName { get; }

    public IObservable<T> Changed => _changed;

    private string FilePath => Path.Combine(_terminalInfo.ConfigFolder, ConfigFileName);

    public virtual T Load()
    {
        if (!File.Exists(FilePath)) return null;
        try
        {
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(FilePath));
        }
        catch (Exception e)
        {
            Logger.Error(e, "Не удалось прочитать конфигурацию {File}", FilePath);
            return null;
        }
    }

    public T Get()
    {
        lock (_lock)
            return _current ??= Load() ?? GetDefaultConfig();
    }

    public void Save(T config)
    {
        lock (_lock)
        {
            Directory.CreateDirectory(_terminalInfo.ConfigFolder);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(config, Formatting.Indented));
            _current = config;
        }
        Logger.Information("Конфигурация {File} сохранена", ConfigFileName);
        _changed.OnNext(config);
        _terminalService.UpdateConfiguration(config);
    }

    protected virtual T GetDefaultConfig() => null;
}
