/*
 * Data contracts for device settings and read values. Pulse output configurations list the
 * allocations and alarm types a device offers, and a quality-event section carries thresholds with
 * their validation ranges. Value classes render a typed or generic value, an event or a set of
 * collected events through Value, DefaultUnit and ToFormattedString, with numbers put into Value
 * in the invariant culture. Parameter classes carry channel numbers, a command or an SNMP OID and
 * override Equals to compare those contents, so two requests asking the same thing count as equal.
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
    [DataContract]
    public class CfgPulseOutputA17 : CfgPulseOutputA10A20
    {
        /// <summary>
        /// Both choice lists are filled at construction by this class's own overrides, so a new
        /// instance offers the A17 allocations and alarm types.
        /// </summary>
        public CfgPulseOutputA17()
        {
            AssignAvailablePulseOutputAllocation();
            AssignAvailableAlarmTypes();
        }

        /// <summary>
        /// Kept between 1 and 99.9 by InitializeValidation.
        /// </summary>
        [DataMember]
        public double SpecifiedTime { get; set; }
        [DataMember]
        public YesNoStatus AlarmEnable { get; set; }

        /// <summary>
        /// Offers three allocations, KWhPositive, KvarhPositive and Alarm, in that order; each id
        /// is the base's PulseAllocationStr prefix followed by the member name. The list is
        /// replaced, not extended, so a second call resets the choices.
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
        /// Offers twelve alarm types, starting with Cd; next to the A20 v3 list it has Cd but
        /// neither V, HOUR nor F. Ids follow the same pattern, PulseAlarmTypeStr plus the member
        /// name, and the list is rebuilt on each call.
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
            // Must run first: the base registers its rules, including the SpecifiedTime rule
            // removed on the next line.
            base.InitializeValidation();

            //Remove rule that are inherit from CfgPulseOutputA10A20.cs
            ValidationManager.UnsetRuleFor<double>(() => SpecifiedTime);

            // Puts a 1 to 99.9 range in place of the removed rule; the string list gives both
            // bounds as text for the rule's message.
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
    /// Object to pass additional channel number collection to write
    /// </summary>
    [DataContract]
    public class CChannelNumberList : CParam
    {
        /// <summary>
        /// Channel numbers carried alongside a write; their order matters for Equals.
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

        /// <summary>
        /// Two lists are equal when they have the same count and the same number at each position:
        /// [1, 2] equals [1, 2] but not [2, 1], and two empty lists are equal. Both lists must be
        /// set, since Count is read on each; an obj of any other type gives false.
        /// </summary>
        public override bool Equals(Object obj)
        {
            bool result = false;
            if (obj is CChannelNumberList)
            {
                var value = obj as CChannelNumberList;
                if (value != null)
                {
                    if (value.ChannelNumberList.Count == ChannelNumberList.Count)
                    {
                        result = true;
                        // Stops at the first position that differs, so result ends true only when
                        // every position matched.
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
            // A new manager is created and the base method is not called, so only the six ranges
            // below apply to this section.
            ValidationManager = new ValidationManager();
            // Sag threshold must lie in 1 to 100 and its hysteresis in 0 to 20; each bound also
            // goes as text to the message.
            ValidationManager.SetRuleFor<int>(() => VoltageSagThreshold, new RangeValidator<int>(1, 100), "DirisVoltageDipsThresholdSAGRangeValidation",
                                               new List<string>() { 1.ToString(), 100.ToString() });
            ValidationManager.SetRuleFor<int>(() => VoltageSagHysteresis, new RangeValidator<int>(0, 20), "DirisVoltageDipsHysteresisSAGRangeValidation",
                                               new List<string>() { 0.ToString(), 20.ToString() });
            // Swell threshold starts at 100, the sag threshold's upper bound, and goes up to 150;
            // its hysteresis shares the 0 to 20 range.
            ValidationManager.SetRuleFor<int>(() => VoltageSwellThreshold, new RangeValidator<int>(100, 150), "DirisVoltageSurgeThresholdSWELLRangeValidation",
                                               new List<string>() { 100.ToString(), 150.ToString() });
            ValidationManager.SetRuleFor<int>(() => VoltageSwellHysteresis, new RangeValidator<int>(0, 20), "DirisVoltageSurgeHysteresisSWELLRangeValidation",
                                               new List<string>() { 0.ToString(), 20.ToString() });
            // Cut-off threshold 1 to 50, with hysteresis again 0 to 20.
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

        /// <summary>
        /// This section yields no text: Value and DefaultUnit give an empty string and
        /// ToFormattedString returns Value, so its content lives only in the data members.
        /// </summary>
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
        /// <summary>
        /// Any CObject; Value and ToFormattedString both read it, so it must be set before either
        /// is used.
        /// </summary>
        [DataMember]
        public CObject CObjectValue { get; set; }

        public override string Value
        {
            get
            {
                // Formats the inner object's Value with the invariant culture, whatever the
                // thread's culture is.
                return  string.Format(CultureInfo.InvariantCulture, "{0}", CObjectValue.Value);
            }
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Format and provider are handed on to the inner object, unlike in Value, which does
            // not use them.
            return CObjectValue.ToFormattedString(format, provider);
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
            // Starts empty; deserialization skips the constructor, so a received object takes its
            // list from the Events member.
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
                // Value, and ToFormattedString through it, is the list's own ToString, with format
                // and provider not used.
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
                // An event's text is its Id; ToFormattedString returns it and does not use format
                // or provider.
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
    [DataContract]
    public class CInt : CGenericObject<int>
    {
        public override string Value
        {
            get
            {
                // Value always uses the invariant culture so the text reads the same on any
                // machine; ToFormattedString instead follows the caller's format and provider, so
                // format D6 turns 42 into 000042.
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
                // Same split as CInt for a long: invariant text for Value, the caller's format and
                // provider for ToFormattedString.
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
                // string.ToString with a provider returns the string itself, so Value is
                // TypedValue as it stands and ToFormattedString does not use format; TypedValue
                // must not be null.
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
            return TypedValue.ToString(provider);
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
                // Equal only to another CReadCommandProtocolParam whose CommandToSend
                // String.Compare finds equal, which is case-sensitive and uses the current
                // culture; two null commands are equal, a null and a non-null one are not.
                result = String.Compare((obj as CReadCommandProtocolParam).CommandToSend, this.CommandToSend) == 0;
            }

            return result;
        }
    }
    [DataContract]
    public class CReadProtocol : CGenericValue, IReadProtocol
    {
        override public string DefaultUnit
        {
            get
            {
                // The unit shown is whatever Unit holds for this read, not a fixed one; it is null
                // until Unit is set.
                return Unit;
            }
        }

        [DataMember]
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
                // Same rule on the OID: equal to another CReadSNMPProtocolParam whose OID
                // String.Compare finds equal, with two null OIDs counting as equal.
                result = String.Compare((obj as CReadSNMPProtocolParam).OID, this.OID) == 0;
            }

            return result;
        }
    }
}
