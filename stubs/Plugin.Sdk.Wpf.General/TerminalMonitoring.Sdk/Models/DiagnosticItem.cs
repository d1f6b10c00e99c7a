// Стенд: TerminalMonitoring.Sdk (библиотека производителя недоступна) — тип только из сигнатуры.
namespace TerminalMonitoring.Sdk.Models;

/// <summary>Пункт диагностики (не используется стендом).</summary>
public class DiagnosticItem
{
}
