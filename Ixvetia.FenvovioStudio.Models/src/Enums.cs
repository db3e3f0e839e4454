/*
 * Shared vocabulary for the model layer: visitor contracts for value providers, devices,
 * connectors and alarm triggers, plus the enums that typed model properties use for protocols,
 * data types, access, import and synchronization settings. Each visitor method receives the
 * visited object as its base type, an untyped parameter, and returns object, so one visitor class
 * can compute any kind of result. Several enums have explicit numeric values that equal real
 * quantities, such as baud rates, port numbers or Modbus function codes, so casting them to int
 * yields that quantity directly. RepositoryMemberOrder holds plain integer constants grouped by
 * repository member.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;

namespace Ixvetia.FenvovioStudio.Models
{
	/// <summary>
	/// Double-dispatch contract for value providers: a concrete provider's Accept override calls
	/// the one method matching its own type, so the visitor learns the concrete kind without type
	/// tests. For example, MeasuringPointDcs.Accept calls VisitMeasuringPointDcs.
	/// </summary>
	public interface IValueProviderVisitor
	{
		object VisitMeasuringPointDcs(ValueProvider valueProvider, object parameter);
		object VisitMeasuringPointModbus(ValueProvider valueProvider, object parameter);
		object VisitMeasuringPointMBus(ValueProvider valueProvider, object parameter);
		object VisitMeasuringPointOPC(ValueProvider valueProvider, object parameter);
		object VisitCalculatedPointFormula(ValueProvider valueProvider, object parameter);
		object VisitAlarmDetectionCalculatedPointFormula(ValueProvider valueProvider, object parameter);
	}

	/// <summary>
	/// Double-dispatch contract for devices; each method receives the device as the base Device
	/// type, together with the caller's opaque parameter.
	/// </summary>
	public interface IDeviceVisitor
	{
		object VisitDcsDevice(Device device, object parameter);
		object VisitMBusDevice(Device device, object parameter);
		object VisitModbusDevice(Device device, object parameter);
		object VisitOpcDevice(Device device, object parameter);
	}

	/// <summary>
	/// Double-dispatch contract for connectors, with one method for each connector protocol.
	/// </summary>
	public interface IConnectorVisitor
	{
		object VisitDcsConnector(Connector connector, object parameter);
		object VisitMBusConnector(Connector connector, object parameter);
		object VisitModbusConnector(Connector connector, object parameter);
		object VisitOpcConnector(Connector connector, object parameter);
	}

	/// <summary>
	/// Double-dispatch contract for alarm configuration triggers, with one method for each trigger
	/// kind.
	/// </summary>
	public interface IAlarmConfigurationTriggerVisitor
	{
		object VisitStateAlarmTrigger(AlarmConfigurationTrigger alarmTrigger, object parameter);
		object VisitAlarmTrigger(AlarmConfigurationTrigger alarmTrigger, object parameter);
		object VisitAlarmComTrigger(AlarmConfigurationTrigger alarmTrigger, object parameter);
		object VisitThresholdAlarmTrigger(AlarmConfigurationTrigger alarmTrigger, object parameter);
		object VisitDifferentialAlarmTrigger(AlarmConfigurationTrigger alarmTrigger, object parameter);
	}

	public enum ProtocolVariation
	{
		ModbusTCP = 0,
		ModbusTCP_RTU = 1,
		ModbusSerial = 2,
		ModbusRTUSerial = 3,
	}

	public enum Access
	{
		Read = 0,

		ReadWrite = 1,
	}

	/// <summary>
	/// Each member's value is the bit rate itself, so (int)BaudRate.Baud9600 is 9600 and needs no
	/// lookup table.
	/// </summary>
	public enum BaudRate
	{
		Baud300 = 300,

		Baud600 = 600,

		Baud1200 = 1200,

		Baud2400 = 2400,

		Baud4800 = 4800,

		Baud9600 = 9600,

		Baud19200 = 19200,

		Baud38400 = 38400,

		Baud57600 = 57600,

		Baud115200 = 115200
	}

	public enum AuthentificationProtocol
	{
		None = 0,

		Md5 = 1,

		Sha = 2
	}

	public enum PrivacyProtocol
	{
		None = 0,

		Des = 1,

		TripleDes = 2,

		Aes128 = 3,

		Aes192 = 4,

		Aes256 = 5
	}

	public enum VariableType
	{
		Measure = 0,

		Meter = 1,

		State = 2,

		Alarm = 3,
	}

	/// <summary>
	/// AttributeDataType, ParameterDataType and DataType share the same names and the values 0 to
	/// 7, so a value cast through int from one of them to another keeps its meaning.
	/// </summary>
	public enum AttributeDataType
	{
		String = 0,

		Boolean = 1,

		Numeric = 2,

		DateTime = 3,

		Date = 4,

		Time = 5,

		Color = 6,

		Entity = 7,
	}

	public enum ParameterDataType
	{
		String = 0,

		Boolean = 1,

		Numeric = 2,

		DateTime = 3,

		Date = 4,

		Time = 5,

		Color = 6,

		Entity = 7,
	}

    public enum DataType
    {
        String = 0,

        Boolean = 1,

        Numeric = 2,

        DateTime = 3,

        Date = 4,

        Time = 5,

        Color = 6,

        Entity = 7,
    }

	[Obsolete]
	public enum ModbusTable
	{
		CO = 0,

		IC = 1,

		RE = 2,

		IR = 3
	}

	/// <summary>
	/// Unlike Access, where ReadWrite is 1, here ReadWrite is 2 and Write-only has its own value,
	/// so the two enums cannot be cast into each other.
	/// </summary>
	public enum PropertyMode
	{
		Read = 0,

		Write = 1,

		ReadWrite = 2,
	}

    /// <summary>
    /// Values start at 1 and match the standard Modbus function codes 1 to 4; default(FunctionType)
    /// is 0, which has no name, and MeasuringPointDcs tests for that after deserialization.
    /// </summary>
    public enum FunctionType
    {
        ReadCoils = 1,

        ReadDiscreteInputs = 2,

        ReadHoldingRegisters = 3,

        ReadInputRegisters = 4,
    }

    public enum ModbusGenericDataType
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

        BoolArray = 17
    }

    public enum ModbusDataType
    {
        Bool = 0,

        BitOfWord = 1,

        Word = 2,

        Float = 3,

        Double = 4,

        EightBitData = 5,
    }

    public enum ModbusDataTypeExtension		
    {
        Undefined = 0,

        Signed = 1,

        Input = 2,

        Reversed = 3,
    }

    public enum AccessModifier
    {
        Public = 0,

        Protected = 1,

        Private = 2,

        System = 3,

        ProtectedReadable = 4
    }

    public enum TreatBehavior
    {
        RealTime = 0,

        Historical = 1,

        Both = 2
    }

    public enum Origin
    {
        None = 0,

        System = 1,

        PublicReadOnly = 2,

        Public = 3
    }

    public enum AttributeType
    {
        Static = 0,

        Instantiable = 1
    }

    /// <summary>
    /// Bit flags that can be combined, e.g. IsStatic | IsIndexed = 2 + 16 = 18; the lowest bit,
    /// value 1, has no name.
    /// </summary>
    [Flags]
    public enum PropertyAttributes
    {
        None = 0,

        IsStatic = 2,

        IsConst = 4,
        
        IsUnique = 8,
        
        IsIndexed = 16
    }

    public enum EventType
    {
        AlarmStateChange = 0
    }

    public enum EventTriggerType
    {
        None = 0,

        All = 1,

        RisingEdge = 2,

        Falling = 3
    }

    /// <summary>
    /// EEVision is 1 | 2 = 3, so a HasFlag test for either EE or Vision succeeds on it.
    /// </summary>
    [Flags]
    public enum ContextApplication
    {
        None = 0,

        EE = 1,

        Vision = 2,

        EEVision = EE | Vision,
    }

    /// <summary>
    /// Composite members already include the Check bit: CheckCountingPlan = 4 | 2 = 6, CheckAll = 2
    /// | 6 = 6 (the same value as CheckCountingPlan), CheckAndImport = 1 | 2 = 3, and
    /// CheckSSISPackage = 8 | 6 = 14. A HasFlag(Check) test is therefore true for every member
    /// except Import.
    /// </summary>
    [Flags]
    public enum ImportCheckOptions
    {
        Import = 0x01,

        Check = 0x02,

        CheckCountingPlan = 0x04 | Check,

        CheckAll = Check | CheckCountingPlan,

        CheckAndImport = Import | Check,

        CheckSSISPackage = 0x08 | CheckCountingPlan,
    }

    public enum ImportMergeMode			
    {
        SimpleMerge = 0,

        FullMerge = 1,

        FullMergeWithoutSynchro = 2
    }

    /// <summary>
    /// Admin is 1, so default(UserProfileType), which is 0, is not a named member.
    /// </summary>
    public enum UserProfileType
    {
        Admin = 1
    }

    /// <summary>
    /// Members take the implicit values 0 to 3; the Description attributes hold the dotted right
    /// names, which cannot be written as C# identifiers.
    /// </summary>
    public enum RightType
    {
        [Description("View")]
        View,
        [Description("Edit")]
        Edit,
        [Description("TrendIT.CreateTrendGroup")]
        TrendITCreateTrendGroup,
        [Description("TrendIT.ModifyTrendGroup")]
        TrendITModifyTrendGroup,
    }

    public enum RoleObjectType
    {
        All = 0,

        Variable = 1,
        
        Attribute = 2
    }

    public enum DeviceServiceOptionAvailable
    {
        /// <summary>
        /// RadiotechDigitalTemp
        /// </summary>
        RadiotechDigitalTemp        = 0,

        /// <summary>
        /// Radiotech thermistor
        /// </summary>
        RadiotechThermistor         = 1,

        /// <summary>
        /// Radiotech Thermocouple
        /// </summary>
        RadiotechThermocouple       = 2,

        /// <summary>
        /// RadiotechRHCompensated
        /// </summary>
        RadiotechRHCompensated      = 3,

        /// <summary>
        /// RadiotechRHRaw
        /// </summary>
        RadiotechRHRaw              = 4,

        /// <summary>
        /// RadiotechRHTemperature
        /// </summary>
        RadiotechRHTemperature      = 5,

        /// <summary>
        /// OneRegister 
        /// </summary>
        OneRegister                 = 6,

        /// <summary>
        /// TwoRegister
        /// </summary>
        TwoRegister                 = 7,

        /// <summary>
        /// ThreeRegister
        /// </summary>
        ThreeRegister               = 8,

        /// <summary>
        /// FourRegister 
        /// </summary>
        FourRegister                = 9,
    }

    public enum DeviceProtocolType
    {
        None = 0,

        ModBusRTUSerial = 1,

        ModBusTCP_RTU = 2,

        ModBusTCP = 3,

        EtherLib = 4,

        SNMP = 5,
    }

    public enum ActivationMode
    {
        Downer = 0,

        Upper = 1,
    }

    public enum ActivationModeType
    {
        ActivateOnThresholdExceed = 0,

        ActivateAtPeriodEndIfNoThresholdExceed = 1,
    }

    public enum ActivationOnExceed
    {
        Downer = 0,

        Upper = 1,
    }

    public enum AggregateType
    {
        None = 0,

        LastValue = 1,

        Average = 2,

        MeterDelta = 3,
    }

    public enum ArchiveMode
    {
        Event = 0,

        Sample = 1,
    }

    public enum AuthentificationType
    {
        Basic = 0,

        NTLM = 1,
    }

    public enum Channel
    {
        Email = 0,

        Gsm = 1,
    }

    public enum ConnectorModbusOptionSerial
    {
        RS232 = 0,

        RS485 = 1,
    }

    public enum DataAggregationType
    {
        OneFile = 0,

        OneFilePerEquipement = 1,
    }

    /// <summary>
    /// Values equal the number of data bits, so casting to int gives 7 or 8.
    /// </summary>
    public enum DataBits
    {
        Seven = 7,

        Eight = 8,
    }

    public enum DataPublicationType
    {
        LoadCurve = 0,

        Measure = 1,

        Index = 2,

        Alarm = 3,

        State = 4,
    }

    /// <summary>
    /// Values are distinct powers of two from 2 to 64, so they can be combined bitwise. The enum
    /// has no [Flags] attribute, so ToString on a combined value returns the number rather than a
    /// list of names.
    /// </summary>
    public enum ObjectState
    {
        None = 0,

        Unchanged = 2,

        Added = 4,

        Deleted = 8,

        Modified = 16,

        Conflict = 32,

        Undiscovered = 64,
    }

    public enum RemoteServerType
    {
        None = 0,

        HTTP = 1,

        FTP = 2,
    }

    /// <summary>
    /// Each value is the TCP port number itself.
    /// </summary>
    public enum SMTPPort
    {
        SMTP25 = 25,

        SMTP587 = 587,
    }

    /// <summary>
    /// Three is 3, not 2, so code converting from an integer must use these exact values.
    /// </summary>
    public enum SNMPVersion
    {
        One = 0,

        Two = 1,

        Three = 3,
    }

    public enum SourceOfAtomicChanges
    {
        PDC = 0,

        SSISPackage = 1,

        SSDP = 2,
    }

    public enum SynchronizationOperationType
    {
        Push = 0,

        Pull = 1,
    }

    public enum SynchronizationPartnerType
    {
        None = 0,

        Local = 1,

        Distant = 2,
    }

    public enum SynchronizationTriggerType
    {
        Periodic = 0,

        OneShot = 1,

        Daily = 2,

        Weekly = 3,

        Monthly = 4,
    }

    public enum TemplateRenderingFormat
    {
        Text = 0,

        Html = 1,
    }

    public enum TemplateType
    {
        EmailSubject = 0,

        EmailText = 1,
    }

    public enum ThresholdExceedType
    {
        PositiveExceed = 0,

        NegativeExceed = 1,

        Both = 2,
    }

    /// <summary>
    /// Integer constants grouped by repository member; because they are const, their values are
    /// copied into each place that uses them. Each group starts its own run of numbers, so one
    /// value can appear under two names, such as ModelInformation and Option at 1.
    /// </summary>
    internal static class RepositoryMemberOrder			
    {
        internal const int ModelVersion = 0;
        internal const int ModelInformation = 1;


        internal const int Option = 1;

        internal const int Connectors = 2;		
        internal const int Devices = 3;
        internal const int Parameters = 4;
        internal const int Units = 5;
        internal const int Categories = 6;
        internal const int Attributes = 7;

        internal const int Entities = 8;
        internal const int Variables = 9;		
        internal const int HierarchyNodes = 10;
        internal const int FunctionalNodes = 11;		
        internal const int Alerts = 12;		
        internal const int Template = 13;		
        internal const int Roles = 14;		
        internal const int Dimensions = 15;		
        internal const int TemplatesDimensionals = 16;		
        internal const int SynchronizationPartners = 17;		
        internal const int VariablesDataProvidersInstance = 18;
        internal const int Contract = 19;
        internal const int VariablesDataProvidersDescriptor = 20;
        internal const int ContractsInstance = 21;
        internal const int ContractsDescriptor = 22;


        internal const int SuppliersFluids = 20;
        internal const int ExceptionGroups = 21;
        internal const int Calendars = 22;
        internal const int CalendarPeriods = 23;
        internal const int LocalServer = 24;
        internal const int RemoteServers = 25;
        internal const int Schedulers = 26;
        internal const int SMTPServer = 27;
    }

}
