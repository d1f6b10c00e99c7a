// Стенд: TerminalService.Sdk (сервис терминалов недоступен) — статус задачи.
namespace TerminalService.Sdk.Enums;

/// <summary>Статус задачи терминала.</summary>
public enum TerminalTaskStatus
{
    Created,
    Completed,
    Failed
}
