
namespace Rennetix.Services
{
    /// <summary>
    /// Groups of events used to filter the event log
    /// </summary>
    public enum EventFilteringOption
    {
        /// <summary>
        /// Filter all events
        /// </summary>
        AllEvents = 0xFFFF,

        /// <summary>
        /// Each value equals the high byte of the DiagnosticEventId group it selects, e.g.
        /// Source2Events 0x0001 for ids 0x0101–0x010D.
        /// </summary>
        Source1Events = 0x0000,
        Source2Events = 0x0001,
        TestsTOLTOF = 0x0002,
        PositionChanges = 0x0003,
        ConfigurationChanges = 0x0004,
        ProductTimersEvents = 0x0005,
        ProductStatusChangeEvents = 0x0006,
        CountersResetEvents = 0x0007,
        LoadSheddingEvents = 0x0008,
        EngineExerciserTimeRanges = 0x0009,
        ProductFaults = 0x0011,

        /// <summary>
        /// These match the 0x80xx, 0x81xx, 0x83xx and 0xFF00 ids; AllEvents 0xFFFF lies outside
        /// every single-byte value.
        /// </summary>
        PowerManagement = 0x0080,
        Configuration = 0x0081,
        Reset = 0x0083,
        SoftwareIdentification = 0x00FF
    }
}
