// Стенд: TerminalMonitoring.Sdk (библиотека производителя недоступна) — тип только из сигнатуры.
namespace TerminalMonitoring.Sdk.Models;

public class DiagnosticItem
{
}
