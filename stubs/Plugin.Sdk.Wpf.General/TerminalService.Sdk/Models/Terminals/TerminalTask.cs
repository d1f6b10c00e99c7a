// Стенд: TerminalService.Sdk (сервис терминалов недоступен) — задача терминала.
using System;

namespace TerminalService.Sdk.Models.Terminals;

public class TerminalTask<T>
{
    public Guid Id { get; set; }

    public T Payload { get; set; }
}
