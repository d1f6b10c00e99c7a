// Стенд: TerminalService.Sdk (сервис терминалов недоступен).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TerminalService.Sdk.Enums;
using TerminalService.Sdk.Models.Terminals;

namespace TerminalService.Sdk.Interfaces;

public interface ITerminalService
{
    void SubscribeTaskCreated<T>(string taskType, Action<TerminalTask<T>> handler);

    Task TaskCompleteAsync(Guid taskId, TerminalTaskStatus status, object result);

    void SubscribeUpdateConfiguration<T>(Action<T> handler);

    void UpdateConfiguration<T>(T configuration);

    Task UpdateAttributesAsync(List<KeyValuePair<string, string>> attributes);
}
