/*
 * Defines data-contract types used as configuration section contents, method parameters, value
 * wrappers and device records. The value wrappers override Value to give the held number as
 * invariant-culture text, and override ToFormattedString to use the caller's format and provider
 * instead. The Modbus section content adds range rules through the validation manager once the
 * base class has set up its own. The maintenance flags holder turns itself into a string and back
 * through a shared Serializer. No state is shared between the types.
 */
using Rennetix.Services.Generic;
using Rennetix.Services.Setup;
using Ixvetia.Framework.Extension;
using Ixvetia.Validation;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{


    /// <summary>
    /// Contains the specific param for A17 CommunicationATySP
    /// </summary>
    [DataContract]
    public class CSectionContentCommunicationATySP : CSectionContentCommunication
    {
        public CSectionContentCommunicationATySP() { }

        /// <summary>
        /// Only calls the base, so this section validates exactly like its parent and adds no rules
        /// of its own.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }
    }

    /// <summary>
    /// Contains the specific param for B20/B30 modbus
    /// 
    /// </summary>
    [DataContract]
    public class CSectionContentModbusBCMS : CCfgSectionContentBase, ICfgSectionContentModbus
    {
        public CSectionContentModbusBCMS() { }

        [DataMember]
        public ModbusParity Parity     { get; set; }
        [DataMember]
        public int PBOneAddress { get; set; }
        [DataMember]
        public int PBTwoAddress { get; set; }

       /// <summary>
       /// Always yields an empty string, since calling ToString with a culture on a string returns
       /// that same string; the parity and addresses never show up in Value.
       /// </summary>
       public override string Value
        {
            get
            {
                string value = string.Empty;
                return value.ToString(CultureInfo.InvariantCulture);
            }
        }
        /// <summary>
        /// Ignores both format and provider and returns the empty Value.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        public override void InitializeValidation()
        {
            // The base runs first so the inherited rules are in place, then both addresses get a
            // range rule with bounds 1 and 255. Both rules share one message key, and the bounds
            // are also passed as strings next to that key.
            base.InitializeValidation();
            ValidationManager.SetRuleFor<int>(() => PBOneAddress, new RangeValidator<int>(1, 255), "BCMSDevicePBAddressValidation",
                                              new List<string>() { 1.ToString(), 255.ToString() });
            ValidationManager.SetRuleFor<int>(() => PBTwoAddress, new RangeValidator<int>(1, 255), "BCMSDevicePBAddressValidation",
                                              new List<string>() { 1.ToString(), 255.ToString() });
        }
    }

    /// <summary>
    /// Contains the specific param for CSectionContentPulseOutputsT48/A17
    /// 
    /// </summary>
    [DataContract]
    public class CSectionContentPulseOutputsA17 : CSectionContentPulseOutputs
    {
        /// <summary>
        /// Adds no members; everything comes from CSectionContentPulseOutputs.
        /// </summary>
        public CSectionContentPulseOutputsA17() { }
    }




    /// <summary>
    /// Object to handle device loadnumber
    /// </summary>
    [DataContract]
    public class CLoadNumber : CValue, ILoadNumber
    {
        /// <summary>
        /// Protected so derived classes can read or write the number without going through the
        /// property.
        /// </summary>
        protected int loadNumber;

        [DataMember]
        public int LoadNumber
        {
            get
            {
                return loadNumber;

            }
            set
            {
                loadNumber = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps this get-only text out of XML output, because it is computed from
        /// LoadNumber; for example, 12 gives "12" in every culture.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override string Value
        {
            get
            {
                return LoadNumber.ToString(CultureInfo.InvariantCulture);
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public override string DefaultUnit
        {
            get
            {
                return "";
            }
        }
        /// <summary>
        /// Uses the caller's format, so format "D3" turns 12 into "012".
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return LoadNumber.ToString(format, provider);
        }
    }

    /// <summary>
    /// Contains the load number param.
    /// For DownLoadLoadData.cs and ReadLoadData.cs
    /// </summary>
    [DataContract]
    public class CLoadNumberParam : CParam, ILoadNumberParam
    {
        /// <summary>
        /// A parameter built without an argument refers to load number 0.
        /// </summary>
        public CLoadNumberParam()
        {
            LoadNumber = 0;
        }

        public CLoadNumberParam(int loadNumber)
        {
            LoadNumber = loadNumber;
        }

        [DataMember]
        public int LoadNumber { get; set; }

        /// <summary>
        /// Returns true only when obj is a CLoadNumberParam, or a type derived from it, with the
        /// same LoadNumber. A null or any other type gives false. For example, new
        /// CLoadNumberParam(3).Equals(new CLoadNumberParam(3)) is true, while comparing it with the
        /// int 3 is false.
        /// </summary>
        public override bool Equals(Object obj)
        {
            bool result = false;

            CLoadNumberParam value1 = obj as CLoadNumberParam;
            if (value1 != null)
            {
                result = (obj as CLoadNumberParam).LoadNumber == this.LoadNumber;
            }

            return result;
        }
        
        /// <summary>
        /// Uses the current culture, unlike the invariant-culture Value of the CValue wrappers in
        /// this file.
        /// </summary>
        public override string ToString()
        {
            return LoadNumber.ToString();
        }
    }

    /// <summary>
    /// Object to handle device Multifluidnumber
    /// </summary>
    [DataContract]
    public class CMultiFluidNumber : CValue, IMultiFluidNumber
    {
        /// <summary>
        /// Protected backing field, so derived classes can set the number directly.
        /// </summary>
        protected int multiFluidNumber;

        [DataMember]
        public int MultiFluidNumber
        {
            get
            {
                return multiFluidNumber;
            }
            set
            {
                multiFluidNumber = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps this computed text out of XML output; 5 gives "5" in every culture.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override string Value
        {
            get
            {
                return MultiFluidNumber.ToString(CultureInfo.InvariantCulture);
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public override string DefaultUnit
        {
            get
            {
                return "";
            }
        }
        /// <summary>
        /// Formats with the caller's format and provider, so "D2" turns 5 into "05".
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return MultiFluidNumber.ToString(format, provider);
        }
    }

    /// <summary>
    /// Holds a list of IValue items and keeps the inherited Value string as a JSON form of the list
    /// whenever the list is assigned through ValueList.
    /// </summary>
    [DataContract]
    public class CValueList : CValue, IValueList
    {
        /// <summary>
        /// Assigns through the property rather than the field, so Value starts out as the JSON of
        /// an empty list.
        /// </summary>
        public CValueList()
        {
            ValueList = new List<IValue>();
        }

        /// <summary>
        /// Assigns the field directly and takes Value as given, so here Value is not derived from
        /// values and may differ from their JSON.
        /// </summary>
        public CValueList(List<IValue> values, string value)
        {
            _valueList = values;
            Value = value;
        }

        private IList<IValue> _valueList;
        [DataMember]
        public IList<IValue> ValueList
        {
            get
            {
                return _valueList;
            }
            set
            {
                _valueList = value;
                // Value is recomputed only on assignment. Adding items to or removing items from
                // the list afterwards leaves Value describing the old contents until the list is
                // assigned again.
                Value = value.ToJson();
            }
        }

        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            throw new NotImplementedException();
        }
    }



    /// <summary>
    /// Parent class that serves as a contract for setting method parameters.
    /// Each inherited class must be added in system.diris.structure.xml file to be considerate by ReadJsonGenericProvider
    /// </summary>
    [DataContract]
    public abstract class CParam
    {
        protected CParam() { }
    }

    /// <summary>
    /// Parent class that serves as a contract for contained type.
    /// </summary>
    [DataContract]
    public abstract class CObject : CValue
    {
        protected CObject() { }
    }




    /// <summary>
    /// Wraps a ulong held in TypedValue; Value gives it as invariant-culture text, so 42 becomes
    /// "42".
    /// </summary>
    [DataContract]
    public class CULong : CGenericObject<ulong>
    {
        public override string Value
        {
            get
            {
                return TypedValue.ToString(CultureInfo.InvariantCulture);
            }
        }
        public override string DefaultUnit
        {
            get
            {
                return "";
            }
        }
        /// <summary>
        /// Uses the caller's format and provider, so "N0" with an en-US provider turns 1234 into
        /// "1,234".
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return TypedValue.ToString(format, provider);
        }
    }




    /// <summary>
    /// Class used to build the maintenance service option response
    /// </summary>
    public class MaintenanceStatusFlags
    {
        /// <summary>
        /// All array properties stay null and the three log counters stay 0 until they are set.
        /// </summary>
        public MaintenanceStatusFlags()
        {
        }

        /// <summary>
        ///  Gets or sets analog alarms
        /// </summary>
        public UInt16[] AnalogAlarms { get; set; }

        /// <summary>
        ///  Gets or sets logical alarms
        /// </summary>
        public UInt16[] LogicalAlarms { get; set; }

        /// <summary>
        ///  Gets or sets protection alarms
        /// </summary>
        public UInt16[] ProtectionAlarms { get; set; }

        /// <summary>
        ///  Gets or sets combination alarms
        /// </summary>
        public UInt16[] CombinationAlarms { get; set; }

        /// <summary>
        ///  Gets or sets system alarms
        /// </summary>
        public UInt16[] SystemAlarms { get; set; }

        /// <summary>
        ///  Gets or sets Inrush alarms
        /// </summary>
        public UInt16[] InrushAlarms { get; set; }

        /// <summary>
        ///  Gets or sets quality alarms
        /// </summary>
        public UInt16[] QualityAlarms { get; set; }

        /// <summary>
        ///  Gets or sets inrush events
        /// </summary>
        public UInt16[] InrushEvents { get; set; }

        /// <summary>
        ///  Gets or sets quality events
        /// </summary>
        public UInt16[] QualityEvents { get; set; }

        /// <summary>
        ///  Gets or sets Alarm logs
        /// </summary>
        public UInt16 AlarmLogs { get; set; }

        /// <summary>
        ///  Gets or sets quality event logs
        /// </summary>
        public UInt16 QualityEventLogs { get; set; }

        /// <summary>
        ///  Gets or sets system logs
        /// </summary>
        public UInt16 SystemLogs { get; set; }

        /// <summary>
        ///  Gets or sets other logs
        /// </summary>
        public UInt16[] OtherLogs { get; set; }

        /// <summary>
        ///  Gets or sets IsomAlarms
        /// </summary>
        public UInt16[] IsomAlarms { get; set; }

        /// <summary>
        ///  Gets or sets customAlarms
        /// </summary>
        public UInt16[] CustomAlarms { get; set; }

        /// <summary>
        ///  Gets or sets rcmAlarms
        /// </summary>
        public UInt16[] RCMAlarms { get; set; }

        /// <summary>
        /// Hands the whole instance to Serializer. Deserialize is the static counterpart and uses
        /// the same Serializer with this class as the target type.
        /// </summary>
        public string Serialize()
        {
            return Serializer.Serialize(this);
        }

        public static MaintenanceStatusFlags Deserialize(string source)
        {
            return Serializer.Deserialize<MaintenanceStatusFlags>(source);
        }
    }


    /// <summary>
    /// Contains specific Meter impulse NM part
    /// </summary>
    [DataContract]
    public class CImpulseMeterNM : CImpulseMeter
    {
        /// <summary>
        /// Starts at 0 in the default constructor and is copied from the source instance in the
        /// copy constructor.
        /// </summary>
        private int m_InputNumber;

        public CImpulseMeterNM()
        {
            m_InputNumber = 0;
        }

        /// <summary>
        /// The base constructor copies the inherited meter data first, then the input number is
        /// read from the source. A null argument fails at the latest when InputNumber is read.
        /// </summary>
        public CImpulseMeterNM(CImpulseMeterNM meterNM) : base(meterNM)
        {
            this.m_InputNumber = meterNM.InputNumber;
        }

        [DataMember]
        public int InputNumber
        {
            get { return m_InputNumber; }
            set { m_InputNumber = value; }
        }
    }
    /// <summary>
    /// Contains diagnostic event (interface).
    /// </summary>
    [DataContract]
    public class CDiagnosticEvent : IDiagnosticEvent
    {
        private DiagnosticEventId m_eventId;
        private DiagnosticEventSeverity m_eventSeverity;
        private DiagnosticEventType m_eventType;
        private DiagnosticEventStatus m_eventStatus;
        private DateTime m_DateTime;
        private TimeSpan m_Duration;
        private int m_Cause;
        private int m_Value1;
        private int m_Value2;

        [DataMember]
        public DiagnosticEventId EventID
        {
            get { return m_eventId; }
            set { m_eventId = value; }
        }
        [DataMember]
        public DiagnosticEventType EventType
        {
            get { return m_eventType; }
            set { m_eventType = value; }
        }
        [DataMember]
        public DiagnosticEventSeverity EventSeverity
        {
            get { return m_eventSeverity; }
            set { m_eventSeverity = value; }
        }
        [DataMember]
        public DiagnosticEventStatus EventStatus
        {
            get { return m_eventStatus; }
            set { m_eventStatus = value; }
        }
        /// <summary>
        /// Nullable, so an event can be recorded without a history timestamp. It is an
        /// auto-property and is not stored in the private fields above.
        /// </summary>
        [DataMember]
        public Nullable<DateTime> HistoryDateTime
        {
            get;
            set;
        }
        [DataMember]
        public TimeSpan Duration
        {
            get { return m_Duration; }
            set { m_Duration = value; }
        }

        [DataMember]
        public int Cause
        {
            get { return m_Cause; }
            set { m_Cause = value; }
        }
        [DataMember]
        public int Value1
        {
            get { return m_Value1; }
            set { m_Value1 = value; }
        }
        [DataMember]
        public int Value2
        {
            get { return m_Value2; }
            set { m_Value2 = value; }
        }

        /// <summary>
        /// Leaves every enum field at its zero value, Duration at zero, the three integers at 0 and
        /// HistoryDateTime null.
        /// </summary>
        public CDiagnosticEvent() { }
    }
}
