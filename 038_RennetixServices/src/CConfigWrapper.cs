using Rennetix.Services.Communications;
using Rennetix.Services.Communications.Enum;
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
    [DataContract]
    public class CfgPulseOutputA17 : CfgPulseOutputA10A20
    {
        public CfgPulseOutputA17()
        {
            // Both calls go to this class's overrides, so an A17 output offers only these
            // allocations and alarm types. Reassigning the lists replaces whatever the base
            // constructor put there.
            AssignAvailablePulseOutputAllocation();
            AssignAvailableAlarmTypes();
        }

        [DataMember]
        public double SpecifiedTime { get; set; }
        [DataMember]
        public YesNoStatus AlarmEnable { get; set; }

        /// <summary>
        /// Each entry's EnumStringId is PulseAllocationStr followed by the enum member name, so
        /// renaming a PulseOutputAllocation member changes its string id.
        /// </summary>
        public override void AssignAvailablePulseOutputAllocation()
        {
            AvailablePulseOutputAllocation = new List<EnumValue>();
            AvailablePulseOutputAllocation.Add(new EnumValue() { Value = (int)PulseOutputAllocation.KWhPositive, EnumStringId = string.Format("{0}{1}", PulseAllocationStr, PulseOutputAllocation.KWhPositive.ToString()) });//WhDel
            AvailablePulseOutputAllocation.Add(new EnumValue() { Value = (int)PulseOutputAllocation.KvarhPositive, EnumStringId = string.Format("{0}{1}", PulseAllocationStr, PulseOutputAllocation.KvarhPositive.ToString()) });//VarhDel

            //Add for Alarm pulse output only (pulse type param should be set to 'alarm' value)
            AvailablePulseOutputAllocation.Add(new EnumValue() { Value = (int)PulseOutputAllocation.Alarm, EnumStringId = string.Format("{0}{1}", PulseAllocationStr, PulseOutputAllocation.Alarm.ToString()) });//NewAlarm

        }

        /// <summary>
        /// Compared with A20 V3, this list adds Cd and leaves out V, HOUR and F.
        /// </summary>
        public override void AssignAvailableAlarmTypes()
        {
            AvailableAlarmTypes = new List<EnumValue>();
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.Cd,  EnumStringId = string.Format("{0}{1}", PulseAlarmTypeStr, PulseAlarmType.Cd.ToString()) });//User defined event
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.I,   EnumStringId = string.Format("{0}{1}", PulseAlarmTypeStr, PulseAlarmType.I.ToString()) });//Imax
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.In,  EnumStringId = string.Format("{0}{1}", PulseAlarmTypeStr, PulseAlarmType.In.ToString()) });//Neutral max
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.U,  EnumStringId = string.Format("{0}{1}", PulseAlarmTypeStr, PulseAlarmType.U.ToString()) });//Umax
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.P,   EnumStringId = string.Format("{0}{1}", PulseAlarmTypeStr, PulseAlarmType.P.ToString()) });//PMaxSum
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.Q,  EnumStringId = string.Format("{0}{1}", PulseAlarmTypeStr, PulseAlarmType.Q.ToString()) });//Qmax
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.S,  EnumStringId = string.Format("{0}{1}", PulseAlarmTypeStr, PulseAlarmType.S.ToString()) });//Smax
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.CPF,  EnumStringId = string.Format("{0}{1}", PulseAlarmTypeStr, PulseAlarmType.CPF.ToString()) });//PFmaxConso
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.LPF,  EnumStringId = string.Format("{0}{1}", PulseAlarmTypeStr, PulseAlarmType.LPF.ToString()) });//PFmaxProd
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.THDU,  EnumStringId = string.Format("{0}{1}", PulseAlarmTypeStr, PulseAlarmType.THDU.ToString()) });//THDUmax
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.THDV,  EnumStringId = string.Format("{0}{1}", PulseAlarmTypeStr, PulseAlarmType.THDV.ToString()) });//THDVmax
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.THDI,  EnumStringId = string.Format("{0}{1}", PulseAlarmTypeStr, PulseAlarmType.THDI.ToString()) });//THDImax
        }

        public override void InitializeValidation()
        {
            // The base rules must be set up first. The inherited SpecifiedTime rule is then
            // removed so that the 1 to 99.9 range below is the only one that applies. Calling base
            // after the unset would bring the inherited rule back.
            base.InitializeValidation();

            //Remove rule that are inherit from CfgPulseOutputA10A20.cs
            ValidationManager.UnsetRuleFor<double>(() => SpecifiedTime);

            // The message arguments come from ToString with the current culture, so the upper
            // bound reads "99.9" or "99,9" depending on the user's locale. The range check itself
            // works on the double and does not depend on culture.
            ValidationManager.SetRuleFor<double>(() => SpecifiedTime,
                                                    new RangeValidator<double>(1, 99.9),
                                                    "DirisDeviceAlarmSpecifiedTimeRangeValidation",
                                                    new List<string>() { 1.ToString(), 99.9.ToString() });

        }
    }

    [DataContract]
    /// <summary>
    /// Standard code for A20 V3
    /// </summary>
    public class CfgPulseOutputA20v3 : CfgPulseOutputA10A20
    {
        /// <summary>
        /// Compared with A17, this list adds V, HOUR and F and leaves out Cd. The string ids are
        /// built the same way: PulseAlarmTypeStr followed by the member name.
        /// </summary>
        public override void AssignAvailableAlarmTypes()
        {
            AvailableAlarmTypes = new List<EnumValue>();
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.I,   EnumStringId = string.Format("{0}{1}", PulseAlarmTypeStr, PulseAlarmType.I.ToString()) });//Imax
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.In,  EnumStringId = string.Format("{0}{1}", PulseAlarmTypeStr, PulseAlarmType.In.ToString()) });//Neutral max
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.U,   EnumStringId = string.Format("{0}{1}", PulseAlarmTypeStr, PulseAlarmType.U.ToString()) });//Umax
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.V,   EnumStringId = string.Format("{0}{1}", PulseAlarmTypeStr, PulseAlarmType.V.ToString()) });//Vmax
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.P,   EnumStringId = string.Format("{0}{1}", PulseAlarmTypeStr, PulseAlarmType.P.ToString()) });//PMaxSum
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.Q,   EnumStringId = string.Format("{0}{1}", PulseAlarmTypeStr, PulseAlarmType.Q.ToString()) });//Qmax
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.S,   EnumStringId = string.Format("{0}{1}", PulseAlarmTypeStr, PulseAlarmType.S.ToString()) });//Smax
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.CPF, EnumStringId = string.Format("{0}{1}", PulseAlarmTypeStr, PulseAlarmType.CPF.ToString()) });//PFmaxConso
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.LPF, EnumStringId = string.Format("{0}{1}", PulseAlarmTypeStr, PulseAlarmType.LPF.ToString()) });//PFmaxProd
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.THDU,EnumStringId = string.Format("{0}{1}", PulseAlarmTypeStr, PulseAlarmType.THDU.ToString()) });//THDUmax
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.THDV,EnumStringId = string.Format("{0}{1}", PulseAlarmTypeStr, PulseAlarmType.THDV.ToString()) });//THDVmax
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.THDI,EnumStringId = string.Format("{0}{1}", PulseAlarmTypeStr, PulseAlarmType.THDI.ToString()) });//THDImax
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.HOUR,EnumStringId = string.Format("{0}{1}", PulseAlarmTypeStr, PulseAlarmType.HOUR.ToString()) });//Elapsed hour count
            AvailableAlarmTypes.Add(new EnumValue() { Value = (int)PulseAlarmType.F,   EnumStringId = string.Format("{0}{1}", PulseAlarmTypeStr, PulseAlarmType.F.ToString()) });//FreqHigh
        }
    }

    /// <summary>
    /// Contains the specific param for A17 CommunicationATySP
    /// </summary>
    [DataContract]
    public class CSectionContentCommunicationATySP : CSectionContentCommunication
    {
        public CSectionContentCommunicationATySP() { }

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

       public override string Value
        {
            get
            {
                string value = string.Empty;
                // Value is always the empty string. ToString on a string returns the same
                // instance, so the culture argument changes nothing.
                return value.ToString(CultureInfo.InvariantCulture);
            }
        }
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
            base.InitializeValidation();
            // Each PB address is checked on its own, with 1 to 255 inclusive allowed. Nothing here
            // relates the two addresses to each other.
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
        public CSectionContentPulseOutputsA17() { }
    }

    /// <summary>
    /// Object to pass additional channel number collection to write
    /// </summary>
    [DataContract]
    public class CChannelNumberList : CParam
    {
        /// <summary>
        /// The list starts as null and nothing allocates it, so the caller must assign
        /// ChannelNumberList before comparing instances.
        /// </summary>
        private List<int> m_ChannelNumberList;

        public CChannelNumberList() { }

        [DataMember]
        public List<int> ChannelNumberList
        {
            get
            {
                return m_ChannelNumberList;
            }
            set
            {
                m_ChannelNumberList = value;
            }
        }

        public override bool Equals(Object obj)
        {
            bool result = false;
            if (obj is CChannelNumberList)
            {
                var value = obj as CChannelNumberList;
                if (value != null)
                {
                    // Lists are compared element by element in order, so {1, 2} and {2, 1} are not
                    // equal. An instance of a subclass can also match, because the type test
                    // accepts derived types.
                    if (value.ChannelNumberList.Count == ChannelNumberList.Count)
                    {
                        for (var count = 0; count < value.ChannelNumberList.Count; count++)
                        {
                            if (value.ChannelNumberList[count] == ChannelNumberList[count])
                                result = true;
                            else
                            {
                                result = false;
                                break;
                            }
                        }
                    }
                }
            }
            return result;
        }
    }

    [DataContract]
    public class CSectionContentQualityEventsB30 : CSectionContentQualityEvents
    {
        public CSectionContentQualityEventsB30()
        {}

        public override void InitializeValidation()
        {
            // A new ValidationManager replaces the one the base class set up, and
            // base.InitializeValidation is not called, so only the six rules below apply to this
            // section. Any rule inherited from CSectionContentQualityEvents has to be restated
            // here to keep taking effect.
            ValidationManager = new ValidationManager();
            // Sag thresholds run from 1 to 100 and swell thresholds from 100 to 150, so 100 passes
            // both checks. All three hysteresis values share the range 0 to 20.
            ValidationManager.SetRuleFor<int>(() => VoltageSagThreshold, new RangeValidator<int>(1, 100), "DirisVoltageDipsThresholdSAGRangeValidation",
                                               new List<string>() { 1.ToString(), 100.ToString() });
            ValidationManager.SetRuleFor<int>(() => VoltageSagHysteresis, new RangeValidator<int>(0, 20), "DirisVoltageDipsHysteresisSAGRangeValidation",
                                               new List<string>() { 0.ToString(), 20.ToString() });
            ValidationManager.SetRuleFor<int>(() => VoltageSwellThreshold, new RangeValidator<int>(100, 150), "DirisVoltageSurgeThresholdSWELLRangeValidation",
                                               new List<string>() { 100.ToString(), 150.ToString() });
            ValidationManager.SetRuleFor<int>(() => VoltageSwellHysteresis, new RangeValidator<int>(0, 20), "DirisVoltageSurgeHysteresisSWELLRangeValidation",
                                               new List<string>() { 0.ToString(), 20.ToString() });
            // The cut-off threshold is limited to 1 to 50.
            ValidationManager.SetRuleFor<int>(() => CutOffThreshold, new RangeValidator<int>(1, 50), "DirisCutOffThresholdRangeValidation",
                               new List<string>() { 1.ToString(), 50.ToString() });
            ValidationManager.SetRuleFor<int>(() => CutOffHysteresis, new RangeValidator<int>(0, 20), "DirisCutOffHysteresisRangeValidation",
                                               new List<string>() { 0.ToString(), 20.ToString() });
        }

       [DataMember]
       public ReferenceVoltage VoltageReference { get; set; }
       [DataMember]
       public int CutOffThreshold { get; set; }
       [DataMember]
       public int CutOffHysteresis { get; set; }

        public override string Value
        {
            get
            {
                string value = string.Empty;
                return value.ToString(CultureInfo.InvariantCulture);
            }
        }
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
    }

    /// <summary>
    /// Represent a generic value
    /// Warning ! each time a new CObject inherited class is created, it must be added to system.diris.xml DataContractResolver
    /// </summary>
    [DataContract]
    public class CGenericValue : CValue
    {
        [DataMember]
        public CObject CObjectValue { get; set; }

        public override string Value
        {
            get
            {
                // CObjectValue must be set before Value or ToFormattedString is read, because both
                // dereference it. Formatting goes through the contained object's Value, so its
                // culture rules apply.
                return  string.Format(CultureInfo.InvariantCulture, "{0}", CObjectValue.Value);
            }
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return CObjectValue.ToFormattedString(format, provider);
        }
    }

    /// <summary>
    /// Object to handle device loadnumber
    /// </summary>
    [DataContract]
    public class CLoadNumber : CValue, ILoadNumber
    {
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
        /// Value and DefaultUnit are computed and read-only, so they are left out of XML
        /// serialization. LoadNumber alone carries the state.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public override string Value
        {
            get
            {
                // Invariant culture keeps Value the same on every machine, so it can be compared
                // or stored as text.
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
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Value always uses the invariant culture, while this method uses the caller's format.
            // For example, LoadNumber 42 gives "42" from Value and "00042" from
            // ToFormattedString("D5", provider).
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
        public CLoadNumberParam()
        {
            // A param built without an argument asks for load number 0.
            LoadNumber = 0;
        }

        public CLoadNumberParam(int loadNumber)
        {
            LoadNumber = loadNumber;
        }

        [DataMember]
        public int LoadNumber { get; set; }

        public override bool Equals(Object obj)
        {
            bool result = false;

            CLoadNumberParam value1 = obj as CLoadNumberParam;
            if (value1 != null)
            {
                // Equality depends only on LoadNumber. Two params with the same number are equal
                // even when one is a subclass instance.
                result = (obj as CLoadNumberParam).LoadNumber == this.LoadNumber;
            }

            return result;
        }
        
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
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // The same split applies here as in CLoadNumber: Value is invariant, and this method
            // follows the caller's format and provider.
            return MultiFluidNumber.ToString(format, provider);
        }
    }

    [DataContract]
    public class CValueList : CValue, IValueList
    {
        public CValueList()
        {
            // The default constructor goes through the setter, so a new instance starts with an
            // empty list and Value holds the JSON of that empty list.
            ValueList = new List<IValue>();
        }

        public CValueList(List<IValue> values, string value)
        {
            // The backing field is assigned directly so the ValueList setter does not run. The
            // caller's value string is kept as Value instead of being replaced by the JSON of the
            // list.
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
                // Every assignment of the list recomputes Value as its JSON. Changes made to the
                // list afterwards, such as Add or Remove, do not update Value until the list is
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
    /// History items containter class.
    /// Allow history items to exchange all events collected in one time when watchers value are updated.
    /// </summary>
    [DataContract]
    public class CEvents : CValue, Events.ILastEvents
    {
        public CEvents()
        {
            // The events list starts empty rather than null.
            _events = new List<CBaseEvent>();
        }

        private List<CBaseEvent> _events;
        [DataMember]
        public List<CBaseEvent> Events
        {
            get
            {
                return _events;
            }
            set
            {
                _events = value;
            }
        }

        public override string Value
        {
            get
            {
                // List<T> does not override ToString, so Value is the list's type name. It stays
                // the same whatever events the list holds, and ToFormattedString returns that same
                // text.
                return Events.ToString();
            }
        }

        public override string DefaultUnit
        {
            get
            {
                return "";
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
    }

    /// <summary>
    /// Event class
    /// </summary>
    [DataContract]
    public class CBaseEvent : CValue
    {
        [DataMember]
        public string UniqueEventIdentifier { get; set; }

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public TimeSpan Duration { get; set; }

        [DataMember]
        public ulong NumberOfOccurency { get; set; }

        public override string Value
        {
            get
            {
                // An event's Value is its Id, and it is null when Id has not been set.
                return Id;
            }
        }
        public override string DefaultUnit
        {
            get
            {
                return "";
            }
        }
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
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

    [DataContract]
    public class CInt : CGenericObject<int>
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
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return TypedValue.ToString(format, provider);
        }
    }

    [DataContract]
    public class CLong : CGenericObject<long>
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
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return TypedValue.ToString(format, provider);
        }
    }

    [DataContract]
    public class CString : CGenericObject<string>
    {
        public override string Value
        {
            get
            {
                // For a string, ToString with a culture returns the same string unchanged.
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
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // A string has no numeric format, so format is ignored here, and the provider has no
            // effect on the result. A null TypedValue throws.
            return TypedValue.ToString(provider);
        }
    }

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
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return TypedValue.ToString(format, provider);
        }
    }

    /// <summary>
    /// Contains the read command param for ComInterafce.a ReadCommand.
    /// </summary>
    [DataContract]
    public class CReadCommandProtocolParam : CParam
    {
        [DataMember]
        public string CommandToSend { get; set; }

        public override bool Equals(Object obj)
        {
            bool result = false;

            if (obj is CReadCommandProtocolParam)
            {
                // String.Compare here is case-sensitive and culture-sensitive. Two params whose
                // CommandToSend is null compare as equal, and a null never equals a non-null
                // command.
                result = String.Compare((obj as CReadCommandProtocolParam).CommandToSend, this.CommandToSend) == 0;
            }

            return result;
        }
    }

    [DataContract]
    public class CReadProtocol : CGenericValue, IReadProtocol
    {
        [DataMember]
        override public string DefaultUnit
        {
            get
            {
                // DefaultUnit only returns Unit. To change the unit this value reports, set Unit.
                return Unit;
            }
        }

        public string Unit
        {
            get;
            set;

        }
    }

    /// <summary>
    /// Contains the read snmp param for ComInterafce.a ReadCommand.
    /// </summary>
    [DataContract]
    public class CReadSNMPProtocolParam : CParam
    {
        [DataMember]
        public string OID { get; set; }

        public override bool Equals(Object obj)
        {
            bool result = false;

            if (obj is CReadSNMPProtocolParam)
            {
                // The same comparison rules apply to OID: case-sensitive, culture-sensitive, and
                // two null OIDs count as equal.
                result = String.Compare((obj as CReadSNMPProtocolParam).OID, this.OID) == 0;
            }

            return result;
        }
    }

    /// <summary>
    /// Class used to build the maintenance service option response
    /// </summary>
    public class MaintenanceStatusFlags
    {
        /// <summary>
        /// Nothing is allocated here, so every array member stays null until it is assigned.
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
        /// Serialize and Deserialize both delegate to Serializer, so a string written by one is
        /// meant to be read back by the other.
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
        private int m_InputNumber;

        public CImpulseMeterNM()
        {
            // A meter built without arguments has input number 0.
            m_InputNumber = 0;
        }

        /// <summary>
        /// The base part is copied by the base copy constructor, and only InputNumber is copied
        /// here. A null argument throws.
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
        /// This member is nullable, unlike Duration and the other value fields, so it can be left
        /// unset.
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

        public CDiagnosticEvent() { }
    }
}
