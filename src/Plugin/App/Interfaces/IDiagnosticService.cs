/*
 * Contract that yields the diagnostic items used by terminal monitoring.
 */
using System.Collections.Generic;
using TerminalMonitoring.Sdk.Models;

namespace Plugin.App.Interfaces
{
    public interface IDiagnosticService
    {
        IEnumerable<DiagnosticItem> GetDiagnosticItems();
    }
}
