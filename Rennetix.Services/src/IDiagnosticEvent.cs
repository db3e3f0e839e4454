/*
 * Describes one diagnostic log entry through its DiagnosticEventId code, type, severity, status,
 * duration and three integer fields (Cause, Value1 and Value2), dated through IHistoryItem.
 */
using System;

namespace Rennetix.Services
{
    /// <summary>
    /// Diagnostic event
    /// </summary>
    public interface IDiagnosticEvent : IHistoryItem
    {
        DiagnosticEventId EventID { get; set; }

        DiagnosticEventType EventType { get; set; }

        DiagnosticEventSeverity EventSeverity { get; set; }

        DiagnosticEventStatus EventStatus { get; set; }

        TimeSpan Duration { get; set; }

        int Cause { get; set; }

        int Value1 { get; set; }

        int Value2 { get; set; }
    }
}
