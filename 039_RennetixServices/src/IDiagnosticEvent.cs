using System;


namespace Rennetix.Services
{
    /// <summary>
    /// A diagnostic event kept in a history. Its timestamp comes from IHistoryItem.HistoryDateTime,
    /// and Duration is measured from that start.
    /// </summary>
    public interface IDiagnosticEvent : IHistoryItem
    {
        //Event ID (without Category ID)
        DiagnosticEventId EventID { get; set; }
        
        //Event type
        DiagnosticEventType EventType { get; set; }

        //Event severity
        DiagnosticEventSeverity EventSeverity { get; set; }

        //Event status: event open, event closed
        DiagnosticEventStatus EventStatus { get; set; }

        //Duration since beginning of event
        TimeSpan Duration { get; set; }

        //Cause of event
        int Cause { get; set; }

        //Value 1 of event
        int Value1 { get; set; }

        //Value 2 of event
        int Value2 { get; set; }
    }
}
