/*
 * Enumerations shared across the services for alarm and diagnostic event state, network and
 * display settings, register data types and event filtering. Several enums number their first
 * members explicitly and then add unnumbered ones, which the compiler numbers upward from the last
 * explicit value. As a result, names that differ only in letter case are distinct values.
 */
namespace Rennetix.Services
{
    public enum ALARM_SEVERITY
    {
        None = 0,
        Information = 1,
        Warning = 2,
        Default = 3
    }

    public enum ALARM_STATUS
    {
        Active = 0,
        Inactive = 1,
        None = 2,
        Finished = 3,
        FinishedAndAck = 4,
        /// <summary>
        /// Takes 5, after FinishedAndAck; Disabled is 6, DispActiveNotSavedInEvents 7, NONE 8, OFF
        /// 9 and ON 10, so NONE and None (2) are different values.
        /// </summary>
        ALARM_ENABLED,
        Disabled,
        DispActiveNotSavedInEvents,
        NONE,
        OFF,
        ON,
    }

    public enum ALARM_TYPE
    {
        State = 0,
        Edge = 1,
        System = 2,
    }





































    public enum Contrast
    {
        Dark = 0,
        Medium = 1,
        Light = 2,
        /// <summary>
        /// High, Low and Normal become 3, 4 and 5.
        /// </summary>
        High,
        Low,
        Normal,
    }



    public enum DHCP
    {
        Yes = 0,
        No = 1,
        /// <summary>
        /// Numbering resumes at 2 here; UnChecked is 13 and Unchecked 14.
        /// </summary>
        Active,
        Automatic,
        Checked,
        Disable,
        Disabled,
        Enable,
        Enabled,
        Inactive,
        Manual,
        OFF,
        ON,
        UnChecked,
        Unchecked,
    }

    public enum DataBit
    {
        Eight = 0,
        Nine = 1
    }

    public enum DataType
    {
        Bit = 0,
        SignedByte = 1,
        UnsignedByte = 2,
        ByteArray = 3,
        SignedShort = 4,
        UnsignedShort = 5,
        ShortArray = 6,
        SignedInt = 7,
        UnsignedInt = 8,
        IntArray = 9,
        SignedLong = 10,
        UnsignedLong = 11,
        LongArray = 12,
        Double = 13,
        Single = 14,
        BitArray = 15,
        Bool = 16,
        BoolArray =17,

        // data types of Modbus custom services
        ENUM,
        /// <summary>
        /// ENUM takes 18 after BoolArray, so BOOL is 19 and distinct from Bool (16); this group
        /// ends with UNKNOWN at 35.
        /// </summary>
        BOOL,
        SIGNED,
        UNSIGNED,
        SINT8,
        SINT16,
        SINT,
        UINT8,
        UINT16,
        UINT,
        INT8,
        INT16,
        INT,
        FLOAT,
        DOUBLE,
        STR,
        BIT,
        UNKNOWN,

        // data types that the generic Modbus service check names
        Boolean,
        /// <summary>
        /// Boolean takes 36 and BitSet 37; this group ends with DateTime at 50.
        /// </summary>
        BitSet,
        Byte,
        ShortInt,
        Char,
        LongWord,
        Int,
        Word,
        Long,
        UnsignedLongInt,
        Float,
        DoubleInt,
        UnsignedShortInt,
        String,
        DateTime,
    }




    public enum DiagnosticEventSeverity
    {
        None = 0,
        Information = 1,
        Warning = 2,
        Default = 3,
    }

    /// <summary>
    /// Active is 1 here but 0 in ALARM_STATUS, so a cast between these two by number changes
    /// meaning, unlike the severity and type enums, which match their alarm counterparts.
    /// </summary>
    public enum DiagnosticEventStatus
    {
        NonActive = 0,
        Active = 1,
        Finished = 2,
        NewChecked = 3,
        FinishedChecked = 4,
    }

    public enum DiagnosticEventType
    {
        State = 0,
        Edge = 1,
        System = 2,
    }



    public enum EN50160EventStatus
    {
        Unactive = 0,
        Active = 1,
        NotOccured,
        Occured,
        Gone,
        Present,
    }

    public enum EN50160InrushStatus
    {
        Unactive = 0,
        Active = 1,
        Detected,
        NotDetected,
    }




    public enum EventFilteringOption
    {
        /// <summary>
        /// Values are not contiguous: a cast from an unlisted number such as 10 yields a value with
        /// no member name.
        /// </summary>
        AllEvents = 65535,
        Source1Events = 0,
        Source2Events = 1,
        TestsTOLTOF = 2,
        PositionChanges = 3,
        ConfigurationChanges = 4,
        ProductTimersEvents = 5,
        ProductStatusChangeEvents = 6,
        CountersResetEvents = 7,
        LoadSheddingEvents = 8,
        EngineExerciserTimeRanges = 9,
        ProductFaults = 17,
        PowerManagement = 128,
        Configuration = 129,
        Reset = 131,
        SoftwareIdentification = 255
    }







}
