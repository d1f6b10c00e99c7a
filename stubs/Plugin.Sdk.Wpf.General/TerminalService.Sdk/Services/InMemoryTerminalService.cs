// Стенд: TerminalService.Sdk (сервис терминалов недоступен) — задачи и атрибуты в памяти.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TerminalService.Sdk.Enums;
using TerminalService.Sdk.Interfaces;
using TerminalService.Sdk.Models.Terminals;

namespace TerminalService.Sdk.Services;

public class InMemoryTerminalService : ITerminalService
{
    private readonly List<(string TaskType, Delegate Handler)> _taskHandlers = new();
    private readonly List<Delegate> _configurationHandlers = new();

    public Dictionary<Guid, TerminalTaskStatus> TaskStatuses { get; } = new();

    public Dictionary<string, string> Attributes { get; } = new();

    public void SubscribeTaskCreated<T>(string taskType, Action<TerminalTask<T>> handler)
    {
        lock (_taskHandlers)
            _taskHandlers.Add((taskType, handler));
    }

    public TerminalTask<T> CreateTask<T>(string type, T payload)
    {
        var task = new TerminalTask<T> { Id = Guid.NewGuid(), Payload = payload };
        List<Action<TerminalTask<T>>> handlers;
        lock (_taskHandlers)
        {
            TaskStatuses[task.Id] = TerminalTaskStatus.Created;
            handlers = _taskHandlers.Where(x => x.TaskType == type).Select(x => x.Handler).OfType<Action<TerminalTask<T>>>().ToList();
        }

        handlers.ForEach(handler => handler(task));
        return task;
    }

    public Task TaskCompleteAsync(Guid taskId, TerminalTaskStatus status, object result)
    {
        lock (_taskHandlers)
            TaskStatuses[taskId] = status;
        return Task.CompletedTask;
    }

    public void SubscribeUpdateConfiguration<T>(Action<T> handler)
    {
        lock (_configurationHandlers)
            _configurationHandlers.Add(handler);
    }

    public void UpdateConfiguration<T>(T configuration)
    {
        List<Action<T>> handlers;
        lock (_configurationHandlers)
            handlers = _configurationHandlers.OfType<Action<T>>().ToList();
        handlers.ForEach(handler => handler(configuration));
    }

    public Task UpdateAttributesAsync(List<KeyValuePair<string, string>> attributes)
    {
        lock (Attributes)
            attributes.ForEach(x => Attributes[x.Key] = x.Value);
        return Task.CompletedTask;
    }
}
