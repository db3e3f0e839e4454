/*
 * Serializable models that each hold one current enum setting, or a set of schedule values, for a
 * switch and its engine exerciser. Each C-prefixed class stores its current value in a private
 * field. It also keeps one or two lists of EnumValue entries that pair an enum member's integer
 * value with a string id. The id is a class prefix joined to the member name. Each constructor
 * sets the default value first and then builds the lists. Value, ToFormattedString and DefaultUnit
 * give empty strings in every class that has them.
 */
using System.Collections.Generic;
using System.Globalization;
using System;
using System.Runtime.Serialization;

using Ixvetia.Validation;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    #region Engine exerciser

    /// <summary>
    /// Holds the engine exerciser schedule: mode, validation type, frequency, start and end times,
    /// and start and end weekdays. Only the seven properties marked DataMember go into the data
    /// contract, so the validation manager is never written or read. Nothing here relates the
    /// fields to each other. An end time earlier than the start time, or mismatched weekdays, is
    /// stored exactly as given.
    /// </summary>
    [DataContract]
    public class CfgEngineExerciser 
    {
        /// <summary>
        /// A new instance gets a fresh ValidationManager, so the getter does not return null after
        /// normal construction. DataContractSerializer creates objects without running
        /// constructors. Because the manager is not a data member, a deserialized instance has this
        /// field null until the setter is called.
        /// </summary>
        public CfgEngineExerciser()
        {
            m_validationManager = new ValidationManager();
        }

        // Attributes.
        private ValidationManager m_validationManager;

        /// <summary>
        /// Enum fields begin at their zero value and DateTime fields at DateTime.MinValue until a
        /// setter or deserialization assigns them. The constructor sets none of them.
        /// </summary>
        private SwitchCustomMode m_customMode;

        private SwitchCustomValidationType m_customValidationType;

        private SwitchCustomFrequency m_customFrequency;

        /// <summary>
        /// Start and end times are independent values. No ordering or range between them is
        /// enforced here.
        /// </summary>
        private DateTime m_customStartTime;

        private DateTime m_customEndTime;

        /// <summary>
        /// Both weekday fields use InputCustomMeterWeekDay. The start and end days are stored
        /// separately and are not compared.
        /// </summary>
        private InputCustomMeterWeekDay m_customStartWeekDay;

        private InputCustomMeterWeekDay m_customEndWeekDay;

        // Accessors.
        public ValidationManager ValidationManager
        {
            get { return m_validationManager; }
            // Assigning replaces the manager instance outright, and null is accepted. Code that
            // kept a reference to the previous manager goes on using that old object.
            set { m_validationManager = value; }
        }

        /// <summary>
        /// Each DataMember property is serialized under its own property name. Renaming one changes
        /// the contract, and previously stored data will no longer map onto it.
        /// </summary>
        [DataMember]
        public SwitchCustomMode CustomMode
        {
            get { return m_customMode; }
            set { m_customMode = value; }
        }

        [DataMember]
        public SwitchCustomValidationType CustomValidationType
        {
            get { return m_customValidationType; }
            set { m_customValidationType = value; }
        }

        [DataMember]
        public SwitchCustomFrequency CustomFrequency
        {
            get { return m_customFrequency; }
            set { m_customFrequency = value; }
        }

        [DataMember]
        public DateTime CustomStartTime
        {
            get { return m_customStartTime; }
            set { m_customStartTime = value; }
        }

        [DataMember]
        public DateTime CustomEndTime
        {
            get { return m_customEndTime; }
            set { m_customEndTime = value; }
        }

        [DataMember]
        public InputCustomMeterWeekDay CustomStartWeekDay
        {
            get { return m_customStartWeekDay; }
            set { m_customStartWeekDay = value; }
        }

        [DataMember]
        public InputCustomMeterWeekDay CustomEndWeekDay
        {
            get { return m_customEndWeekDay; }
            set { m_customEndWeekDay = value; }
        }
    }

    #endregion

    #region Switch command alarm

    /// <summary>
    /// Holds one SwitchCommandAlarm value, plus two catalogs that split that enum's members into
    /// commands and alarms. The current value is a single field shared by both catalogs, so it can
    /// hold a member from either list or from neither.
    /// </summary>
    [DataContract]
    public class CSwitchCommand : CValue, ISwitchCommand
    {
        /// <summary>
        /// Starts as SetRTE, the first entry of the command list. The property setter takes any
        /// enum value without checking it against either list.
        /// </summary>
        private SwitchCommandAlarm m_CurrentCommand;

        // Attributes.
        protected const string SwitchCommandAlarmStr = "SwitchCommandAlarm_";

        /// <summary>
        /// Command catalog, eight entries once the constructor finishes. It is replaced wholesale
        /// by AssignAvailableSwitchCommand.
        /// </summary>
        private IList<EnumValue> m_availableSwitchCommands;

        /// <summary>
        /// Alarm catalog, five entries once the constructor finishes. It is replaced wholesale by
        /// AssignAvailableSwitchAlarm.
        /// </summary>
        private IList<EnumValue> m_availableSwitchAlarm;

        /// <summary>
        /// Sets the default command and then fills both catalogs. When a stream is deserialized,
        /// the catalogs come from the stream data instead, because both are data members and the
        /// constructor is skipped.
        /// </summary>
        public CSwitchCommand()
        {
            m_CurrentCommand = SwitchCommandAlarm.SetRTE;
            AssignAvailableSwitchCommand();
            AssignAvailableSwitchAlarm();
        }

        [DataMember]
        public SwitchCommandAlarm CurrentCommandAlarm
        {
            get
            {
                return m_CurrentCommand;
            }
            set
            {
                m_CurrentCommand = value;
            }
        }

        /// <summary>
        /// Both catalogs are data members, so their contents travel with the object. A null or
        /// edited list received from a peer is kept as is. It is not rebuilt from the enum.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableSwitchCommands
        {
            get { return m_availableSwitchCommands; }
            set { m_availableSwitchCommands = value; }
        }

        [DataMember]
        public IList<EnumValue> AvailableSwitchAlarm
        {
            get { return m_availableSwitchAlarm; }
            set { m_availableSwitchAlarm = value; }
        }

        /// <summary>
        /// Assigns a new list rather than clearing the old one, so calling again discards any edits
        /// and leaves outside references on the previous list. The order is fixed: SetRTE,
        /// ClearTOF, SetTOF, SetTOL, SetEOF, SetEOL, ClearEOF, ClearEOL. Each id is the prefix plus
        /// the member name. For example, SetTOL becomes "SwitchCommandAlarm_SetTOL" with Value set
        /// to the integer behind SetTOL.
        /// </summary>
        public void AssignAvailableSwitchCommand()
        {
            AvailableSwitchCommands = new List<EnumValue>();
            AvailableSwitchCommands.Add(new EnumValue() { Value = (int)SwitchCommandAlarm.SetRTE, EnumStringId = SwitchCommandAlarmStr + SwitchCommandAlarm.SetRTE.ToString() });
            AvailableSwitchCommands.Add(new EnumValue() { Value = (int)SwitchCommandAlarm.ClearTOF, EnumStringId = SwitchCommandAlarmStr + SwitchCommandAlarm.ClearTOF.ToString() });
            AvailableSwitchCommands.Add(new EnumValue() { Value = (int)SwitchCommandAlarm.SetTOF, EnumStringId = SwitchCommandAlarmStr + SwitchCommandAlarm.SetTOF.ToString() });
            AvailableSwitchCommands.Add(new EnumValue() { Value = (int)SwitchCommandAlarm.SetTOL, EnumStringId = SwitchCommandAlarmStr + SwitchCommandAlarm.SetTOL.ToString() });
            AvailableSwitchCommands.Add(new EnumValue() { Value = (int)SwitchCommandAlarm.SetEOF, EnumStringId = SwitchCommandAlarmStr + SwitchCommandAlarm.SetEOF.ToString() });
            AvailableSwitchCommands.Add(new EnumValue() { Value = (int)SwitchCommandAlarm.SetEOL, EnumStringId = SwitchCommandAlarmStr + SwitchCommandAlarm.SetEOL.ToString() });
            AvailableSwitchCommands.Add(new EnumValue() { Value = (int)SwitchCommandAlarm.ClearEOF, EnumStringId = SwitchCommandAlarmStr + SwitchCommandAlarm.ClearEOF.ToString() });
            AvailableSwitchCommands.Add(new EnumValue() { Value = (int)SwitchCommandAlarm.ClearEOL, EnumStringId = SwitchCommandAlarmStr + SwitchCommandAlarm.ClearEOL.ToString() });
        }

        /// <summary>
        /// Builds five entries in this order: ClearAlarmsFaults, two external faults, then two
        /// external alarms. Ids use the same prefix as the commands, so SetExternalFault1 becomes
        /// "SwitchCommandAlarm_SetExternalFault1". The two catalogs share one id namespace.
        /// </summary>
        public void AssignAvailableSwitchAlarm()
        {
            AvailableSwitchAlarm = new List<EnumValue>();
            AvailableSwitchAlarm.Add(new EnumValue() { Value = (int)SwitchCommandAlarm.ClearAlarmsFaults, EnumStringId = SwitchCommandAlarmStr + SwitchCommandAlarm.ClearAlarmsFaults.ToString() });
            AvailableSwitchAlarm.Add(new EnumValue() { Value = (int)SwitchCommandAlarm.SetExternalFault1, EnumStringId = SwitchCommandAlarmStr + SwitchCommandAlarm.SetExternalFault1.ToString() });
            AvailableSwitchAlarm.Add(new EnumValue() { Value = (int)SwitchCommandAlarm.SetExternalFault2, EnumStringId = SwitchCommandAlarmStr + SwitchCommandAlarm.SetExternalFault2.ToString() });
            AvailableSwitchAlarm.Add(new EnumValue() { Value = (int)SwitchCommandAlarm.SetExternalAlarm1, EnumStringId = SwitchCommandAlarmStr + SwitchCommandAlarm.SetExternalAlarm1.ToString() });
            AvailableSwitchAlarm.Add(new EnumValue() { Value = (int)SwitchCommandAlarm.SetExternalAlarm2, EnumStringId = SwitchCommandAlarmStr + SwitchCommandAlarm.SetExternalAlarm2.ToString() });
        }

        /// <summary>
        /// Returns an empty string whatever CurrentCommandAlarm holds. The current enum value never
        /// appears in this text.
        /// </summary>
        public override string Value
        {
            get
            {
                String t_ValueStr = String.Empty;

                // string.ToString(IFormatProvider) returns the same string without formatting, so
                // the culture argument has no effect and the result is always empty.
                return t_ValueStr.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Ignores both format and provider and defers to Value, so any format request also yields
        /// an empty string.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        /// <summary>
        /// No unit applies, so the unit text is empty.
        /// </summary>
        public override string DefaultUnit
        {
            get { return ""; }
        }
    }

    #endregion

    #region Switch fault summary

    /// <summary>
    /// Holds a SwitchFaultSummary value and the catalog of its three members. It derives from
    /// CCfgSectionContentBase rather than CValue, but overrides the same Value, ToFormattedString
    /// and DefaultUnit members with the same empty results.
    /// </summary>
    [DataContract]
    public class CSwitchFaultSummary : CCfgSectionContentBase, ISwitchFaultSummary
    {
        private SwitchFaultSummary m_FaultSummary;

        // Attributes.
        protected const string SwitchFaultSummaryStr = "SwitchFaultSummary_";

        private IList<EnumValue> m_availableSwitchFaultSummary;

        /// <summary>
        /// The default None is also the first catalog entry, and the catalog is built after the
        /// default is set.
        /// </summary>
        public CSwitchFaultSummary()
        {
            m_FaultSummary = SwitchFaultSummary.None;
            AssignAvailableSwitchFaultSummary();
        }

        [DataMember]
        public SwitchFaultSummary FaultSummary
        {
            get
            {
                return m_FaultSummary; 
            }
            set 
            {
                m_FaultSummary = value; 
            }
        }

        [DataMember]
        public IList<EnumValue> AvailableSwitchFaultSummary
        {
            get { return m_availableSwitchFaultSummary; }
            set { m_availableSwitchFaultSummary = value; }
        }

        /// <summary>
        /// A new list each call, in the order None, Alarm, Fault. Fault, for example, gets the id
        /// "SwitchFaultSummary_Fault" and its enum integer as Value.
        /// </summary>
        public void AssignAvailableSwitchFaultSummary()
        {
            AvailableSwitchFaultSummary = new List<EnumValue>();
            AvailableSwitchFaultSummary.Add(new EnumValue() { Value = (int)SwitchFaultSummary.None, EnumStringId = SwitchFaultSummaryStr + SwitchFaultSummary.None.ToString() });
            AvailableSwitchFaultSummary.Add(new EnumValue() { Value = (int)SwitchFaultSummary.Alarm, EnumStringId = SwitchFaultSummaryStr + SwitchFaultSummary.Alarm.ToString() });
            AvailableSwitchFaultSummary.Add(new EnumValue() { Value = (int)SwitchFaultSummary.Fault, EnumStringId = SwitchFaultSummaryStr + SwitchFaultSummary.Fault.ToString() });
        }

        /// <summary>
        /// Empty regardless of FaultSummary, for the same reason as in the other classes here.
        /// </summary>
        public override string Value
        {
            get
            {
                String t_ValueStr = String.Empty;

                return t_ValueStr.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Format and provider are not used. The result is Value, which is empty.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }
    }

    #endregion

    #region Switch operating mode

    /// <summary>
    /// Holds a SwitchOperatingMode value and a three-entry catalog of modes. The setter accepts
    /// values outside that catalog.
    /// </summary>
    [DataContract]
    public class CSwitchOperatingMode : CValue, ISwitchOperatingMode
    {
        private SwitchOperatingMode m_CurrentOperatingMode;

        // Attributes.
        protected const string SwitchOperatingModeStr = "SwitchOperatingMode_";

        private IList<EnumValue> m_availableSwitchOperatingMode;

        /// <summary>
        /// Auto is the default and also the first catalog entry.
        /// </summary>
        public CSwitchOperatingMode()
        {
            m_CurrentOperatingMode = SwitchOperatingMode.Auto;
            AssignAvailableSwitchOperatingMode();
        }

        [DataMember]
        public SwitchOperatingMode CurrentOperatingMode
        {
            get
            {
                return m_CurrentOperatingMode;
            }
            set
            {
                m_CurrentOperatingMode = value;
            }
        }

        [DataMember]
        public IList<EnumValue> AvailableSwitchOperatingMode
        {
            get { return m_availableSwitchOperatingMode; }
            set { m_availableSwitchOperatingMode = value; }
        }

        /// <summary>
        /// Order is Auto, Inhibit, RemoteControl. RemoteControl, for example, gets the id
        /// "SwitchOperatingMode_RemoteControl". A repeated call swaps in a fresh list and drops any
        /// edits made to the old one.
        /// </summary>
        public void AssignAvailableSwitchOperatingMode()
        {
            AvailableSwitchOperatingMode = new List<EnumValue>();
            AvailableSwitchOperatingMode.Add(new EnumValue() { Value = (int)SwitchOperatingMode.Auto, EnumStringId = SwitchOperatingModeStr + SwitchOperatingMode.Auto.ToString() });
            AvailableSwitchOperatingMode.Add(new EnumValue() { Value = (int)SwitchOperatingMode.Inhibit, EnumStringId = SwitchOperatingModeStr + SwitchOperatingMode.Inhibit.ToString() });
            AvailableSwitchOperatingMode.Add(new EnumValue() { Value = (int)SwitchOperatingMode.RemoteControl, EnumStringId = SwitchOperatingModeStr + SwitchOperatingMode.RemoteControl.ToString() });
        }

        /// <summary>
        /// Always the empty string. CurrentOperatingMode does not feed into it.
        /// </summary>
        public override string Value
        {
            get
            {
                String t_ValueStr = String.Empty;

                return t_ValueStr.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Returns Value unchanged, so any format string or provider gives an empty result.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }
    }

    #endregion

    #region Switch position


    #endregion

    #region Switch priority

    /// <summary>
    /// Holds which source has priority, together with a catalog of the three SwitchPriority
    /// members.
    /// </summary>
    [DataContract]
    public class CSwitchPriority : CValue, ISwitchPriority
    {
        private SwitchPriority m_CurrentPriority;

        // Attributes.
        protected const string SwitchPriorityStr = "SwitchPriority_";

        private IList<EnumValue> m_availableSwitchPriority;

        /// <summary>
        /// The default is Source1, which is the second catalog entry, not the first. Code that
        /// assumes the default sits at index 0 would pick Network instead.
        /// </summary>
        public CSwitchPriority()
        {
            m_CurrentPriority = SwitchPriority.Source1;
            AssignAvailableSwitchPriority();
        }

        [DataMember]
        public SwitchPriority CurrentPriority
        {
            get
            {
                return m_CurrentPriority; 
            }
            set 
            {
                m_CurrentPriority = value; 
            }
        }

        [DataMember]
        public IList<EnumValue> AvailableSwitchPriority
        {
            get { return m_availableSwitchPriority; }
            set { m_availableSwitchPriority = value; }
        }

        /// <summary>
        /// Order is Network, Source1, Source2. Source2, for example, maps to
        /// "SwitchPriority_Source2" and its enum integer.
        /// </summary>
        public void AssignAvailableSwitchPriority()
        {
            AvailableSwitchPriority = new List<EnumValue>();
            AvailableSwitchPriority.Add(new EnumValue() { Value = (int)SwitchPriority.Network, EnumStringId = SwitchPriorityStr + SwitchPriority.Network.ToString() });
            AvailableSwitchPriority.Add(new EnumValue() { Value = (int)SwitchPriority.Source1, EnumStringId = SwitchPriorityStr + SwitchPriority.Source1.ToString() });
            AvailableSwitchPriority.Add(new EnumValue() { Value = (int)SwitchPriority.Source2, EnumStringId = SwitchPriorityStr + SwitchPriority.Source2.ToString() });
        }

        /// <summary>
        /// Empty regardless of CurrentPriority.
        /// </summary>
        public override string Value
        {
            get
            {
                String t_ValueStr = String.Empty;

                return t_ValueStr.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Format and provider are ignored, and the empty Value is returned.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }
    }

    #endregion

    #region Switch product availability

    /// <summary>
    /// Holds a product availability flag and a two-entry catalog of its possible values.
    /// </summary>
    [DataContract]
    public class CSwitchProductAvailability : CCfgSectionContentBase, ISwitchProductAvailability
    {
        private SwitchProductAvailability m_ProductAvailability;

        // Attributes.
        protected const string SwitchProductAvailabilityStr = "SwitchProductAvailability_";

        private IList<EnumValue> m_availableProductAvailability;

        /// <summary>
        /// Available is the default and the first of the two catalog entries.
        /// </summary>
        public CSwitchProductAvailability()
        {
            m_ProductAvailability = SwitchProductAvailability.Available;
            AssignAvailableProductAvailability();
        }

        [DataMember]
        public SwitchProductAvailability ProductAvailability
        {
            get
            {
                return m_ProductAvailability;
            }
            set
            {
                m_ProductAvailability = value;
            }
        }

        [DataMember]
        public IList<EnumValue> AvailableProductAvailability
        {
            get { return m_availableProductAvailability; }
            set { m_availableProductAvailability = value; }
        }

        /// <summary>
        /// Builds Available, then NotAvailable. The ids are "SwitchProductAvailability_Available"
        /// and "SwitchProductAvailability_NotAvailable".
        /// </summary>
        public void AssignAvailableProductAvailability()
        {
            AvailableProductAvailability = new List<EnumValue>();
            AvailableProductAvailability.Add(new EnumValue() { Value = (int)SwitchProductAvailability.Available, EnumStringId = SwitchProductAvailabilityStr + SwitchProductAvailability.Available.ToString() });
            AvailableProductAvailability.Add(new EnumValue() { Value = (int)SwitchProductAvailability.NotAvailable, EnumStringId = SwitchProductAvailabilityStr + SwitchProductAvailability.NotAvailable.ToString() });
        }

        /// <summary>
        /// Always empty, independent of ProductAvailability.
        /// </summary>
        public override string Value
        {
            get
            {
                String t_ValueStr = String.Empty;

                return t_ValueStr.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }
    }

    #endregion

    #region Switch product ready

    /// <summary>
    /// Holds a readiness value typed with the same SwitchProductAvailability enum used by
    /// CSwitchProductAvailability. Its prefix constant has the same text, so both classes produce
    /// identical catalog ids and values.
    /// </summary>
    [DataContract]
    public class CSwitchReady : CCfgSectionContentBase, ISwitchReady
    {
        private SwitchProductAvailability m_ProductReady;

        // Attributes.
        protected const string SwitchProductReadyStr = "SwitchProductAvailability_";

        private IList<EnumValue> m_availableProductReady;

        /// <summary>
        /// Defaults to Available and then fills the two-entry catalog.
        /// </summary>
        public CSwitchReady()
        {
            m_ProductReady = SwitchProductAvailability.Available;
            AssignAvailableProductReady();
        }

        [DataMember]
        public SwitchProductAvailability ProductReady
        {
            get
            {
                return m_ProductReady;
            }
            set
            {
                m_ProductReady = value;
            }
        }

        [DataMember]
        public IList<EnumValue> AvailableProductReady
        {
            get { return m_availableProductReady; }
            set { m_availableProductReady = value; }
        }

        /// <summary>
        /// Builds the same two entries in the same order as AssignAvailableProductAvailability.
        /// NotAvailable, for example, becomes "SwitchProductAvailability_NotAvailable". Changing
        /// the prefix here would make these ids differ from that class's ids.
        /// </summary>
        public void AssignAvailableProductReady()
        {
            AvailableProductReady = new List<EnumValue>();
            AvailableProductReady.Add(new EnumValue() { Value = (int)SwitchProductAvailability.Available, EnumStringId = SwitchProductReadyStr + SwitchProductAvailability.Available.ToString() });
            AvailableProductReady.Add(new EnumValue() { Value = (int)SwitchProductAvailability.NotAvailable, EnumStringId = SwitchProductReadyStr + SwitchProductAvailability.NotAvailable.ToString() });
        }

        /// <summary>
        /// Empty regardless of ProductReady.
        /// </summary>
        public override string Value
        {
            get
            {
                String t_ValueStr = String.Empty;

                return t_ValueStr.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }
    }

    #endregion

    #region Switch source 1 state

    /// <summary>
    /// Holds the state of the first source and a three-entry catalog of SwitchSourceState members.
    /// Its prefix text matches the one in CSwitchSource2State, so both sources produce identical
    /// state ids.
    /// </summary>
    [DataContract]
    public class CSwitchSource1State : CCfgSectionContentBase, ISwitchSource1State
    {
        private SwitchSourceState m_SourceIState;

        // Attributes.
        protected const string SwitchSourceIStateStr = "SwitchSourceState_";

        private IList<EnumValue> m_availableSourceIState;

        /// <summary>
        /// Available is the default and the last catalog entry, at index 2.
        /// </summary>
        public CSwitchSource1State()
        {
            m_SourceIState = SwitchSourceState.Available;
            AssignAvailableSourceIState();
        }

        [DataMember]
        public SwitchSourceState Source1State
        {
            get
            {
                return m_SourceIState;
            }
            set
            {
                m_SourceIState = value;
            }
        }

        [DataMember]
        public IList<EnumValue> AvailableSourceIState
        {
            get { return m_availableSourceIState; }
            set { m_availableSourceIState = value; }
        }

        /// <summary>
        /// Order is UnderThresholdBusBar, Present, Available. Present, for example, gets the id
        /// "SwitchSourceState_Present".
        /// </summary>
        public void AssignAvailableSourceIState()
        {
            AvailableSourceIState = new List<EnumValue>();
            AvailableSourceIState.Add(new EnumValue() { Value = (int)SwitchSourceState.UnderThresholdBusBar, EnumStringId = SwitchSourceIStateStr + SwitchSourceState.UnderThresholdBusBar.ToString() });
            AvailableSourceIState.Add(new EnumValue() { Value = (int)SwitchSourceState.Present, EnumStringId = SwitchSourceIStateStr + SwitchSourceState.Present.ToString() });
            AvailableSourceIState.Add(new EnumValue() { Value = (int)SwitchSourceState.Available, EnumStringId = SwitchSourceIStateStr + SwitchSourceState.Available.ToString() });
        }

        /// <summary>
        /// Always empty, whatever Source1State holds.
        /// </summary>
        public override string Value
        {
            get
            {
                String t_ValueStr = String.Empty;

                return t_ValueStr.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }
    }

    #endregion

    #region Switch source 2 state

    /// <summary>
    /// Holds the second source's state and a separate real-time state, each with its own catalog.
    /// Both catalogs use the "SwitchSourceState_" prefix.
    /// </summary>
    [DataContract]
    public class CSwitchSource2State : CCfgSectionContentBase, ISwitchSource2State
    {
        private SwitchSourceState m_Source2State;
        /// <summary>
        /// The constructor does not set this field. Until RealTimeState is assigned, it holds
        /// default(SwitchSourceRealTimeState), the value zero.
        /// </summary>
        private SwitchSourceRealTimeState m_RealTimeState;

        // Attributes.
        protected const string SwitchSource2StateStr = "SwitchSourceState_";

        private IList<EnumValue> m_availableSource2State;

        private IList<EnumValue> m_availableSource2RealTimeState;

        /// <summary>
        /// Sets only the source state default, then builds the state catalog before the real-time
        /// catalog.
        /// </summary>
        public CSwitchSource2State()
        {
            m_Source2State = SwitchSourceState.Available;
            AssignAvailableSource2State();
            AssignAvailableSource2RealTimeState();
        }

        [DataMember]
        public SwitchSourceState Source2State
        {
            get
            {
                return m_Source2State;
            }
            set
            {
                m_Source2State = value;
            }
        }

        /// <summary>
        /// The setter takes any SwitchSourceRealTimeState value. Nothing ties it to Source2State.
        /// </summary>
        [DataMember]
        public SwitchSourceRealTimeState RealTimeState
        {
            get
            {
                return m_RealTimeState;
            }
            set
            {
                m_RealTimeState = value;
            }
        }


        [DataMember]
        public IList<EnumValue> AvailableSource2State
        {
            get { return m_availableSource2State; }
            set { m_availableSource2State = value; }
        }

        [DataMember]
        public IList<EnumValue> AvailableSource2RealTimeState
        {
            get { return m_availableSource2RealTimeState; }
            set { m_availableSource2RealTimeState = value; }
        }

        /// <summary>
        /// Same three members and order as the first source's catalog, so matching states give the
        /// same ids on both sources.
        /// </summary>
        public void AssignAvailableSource2State()
        {
            AvailableSource2State = new List<EnumValue>();
            AvailableSource2State.Add(new EnumValue() { Value = (int)SwitchSourceState.UnderThresholdBusBar, EnumStringId = SwitchSource2StateStr + SwitchSourceState.UnderThresholdBusBar.ToString() });
            AvailableSource2State.Add(new EnumValue() { Value = (int)SwitchSourceState.Present, EnumStringId = SwitchSource2StateStr + SwitchSourceState.Present.ToString() });
            AvailableSource2State.Add(new EnumValue() { Value = (int)SwitchSourceState.Available, EnumStringId = SwitchSource2StateStr + SwitchSourceState.Available.ToString() });
        }

        /// <summary>
        /// Six entries in this order: Unavailable, OnStandBy, Availabale, Cranking,
        /// ExercisingTestOnLoad, ExercisingTestOffLoad. Each id joins the shared prefix to the
        /// member name exactly as declared. Cranking becomes "SwitchSourceState_Cranking", and
        /// Availabale becomes "SwitchSourceState_Availabale". Renaming an enum member therefore
        /// changes its id.
        /// </summary>
        public void AssignAvailableSource2RealTimeState()
        {
            AvailableSource2RealTimeState = new List<EnumValue>();
            AvailableSource2RealTimeState.Add(new EnumValue() { Value = (int)SwitchSourceRealTimeState.Unavailable, EnumStringId = SwitchSource2StateStr + SwitchSourceRealTimeState.Unavailable.ToString() });
            AvailableSource2RealTimeState.Add(new EnumValue() { Value = (int)SwitchSourceRealTimeState.OnStandBy, EnumStringId = SwitchSource2StateStr + SwitchSourceRealTimeState.OnStandBy.ToString() });
            AvailableSource2RealTimeState.Add(new EnumValue() { Value = (int)SwitchSourceRealTimeState.Availabale, EnumStringId = SwitchSource2StateStr + SwitchSourceRealTimeState.Availabale.ToString() });
            AvailableSource2RealTimeState.Add(new EnumValue() { Value = (int)SwitchSourceRealTimeState.Cranking, EnumStringId = SwitchSource2StateStr + SwitchSourceRealTimeState.Cranking.ToString() });
            AvailableSource2RealTimeState.Add(new EnumValue() { Value = (int)SwitchSourceRealTimeState.ExercisingTestOnLoad, EnumStringId = SwitchSource2StateStr + SwitchSourceRealTimeState.ExercisingTestOnLoad.ToString() });
            AvailableSource2RealTimeState.Add(new EnumValue() { Value = (int)SwitchSourceRealTimeState.ExercisingTestOffLoad, EnumStringId = SwitchSource2StateStr + SwitchSourceRealTimeState.ExercisingTestOffLoad.ToString() });
        }

        /// <summary>
        /// Empty regardless of Source2State or RealTimeState.
        /// </summary>
        public override string Value
        {
            get
            {
                String t_ValueStr = String.Empty;

                return t_ValueStr.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Format and provider are not consulted. The result is the empty Value.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }
    }

    #endregion
}
