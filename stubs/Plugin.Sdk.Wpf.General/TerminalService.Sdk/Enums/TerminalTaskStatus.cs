// Стенд: TerminalService.Sdk (сервис терминалов недоступен) — статус задачи.
namespace TerminalService.Sdk.Enums;

public enum TerminalTaskStatus
{
    Created,
    Completed
}
