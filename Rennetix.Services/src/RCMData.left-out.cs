using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Ixvetia.Validation;
using Ixvetia.Framework.Extension;
using Rennetix.Services.Setup;
using Rennetix.Services.Alarm;
using Rennetix.Services.Exception;

namespace Rennetix.Services
{
    /// <summary>
    /// Defines all the parameters related to the Tripping curve configurations
    /// </summary>
    [DataContract]
    public class CSectionContentRCMTrippingCurveA80 : CCfgSectionContentBase, ICfgSectionContentRCMIdnTrippingCurve, ICfgSectionContentRCMIpeTrippingCurve
    {
        // Class Method
        /// <summary>
        /// Constructor
        /// </summary>
        public CSectionContentRCMTrippingCurveA80() 
        {
            ValidationManager validation = new ValidationManager();
            // This gives CurvePoints a non-null value for code that builds the object directly. A
            // deserialized instance keeps whatever the payload carried, because the constructor is
            // skipped.
            CurvePoints = new List<CRCMTrippingCurvePointA80>();
        }

        /// <summary>
        /// Initialize the validation Manager of this class
        /// </summary>
        public override void InitializeValidation()
        {
            // This must stay the first statement, because the base call swaps in a fresh manager
            // and would wipe the two rules below.
            base.InitializeValidation();

            // A curve holds between 1 and 6 points. The same bounds go to the message as strings,
            // so the figures shown to the user stay in step with the check. NumberOfPoints is kept
            // apart from CurvePoints.Count, and nothing here keeps the two equal.
            ValidationManager.SetRuleFor<int>(() => NumberOfPoints, new RangeValidator<int>(1, 6), "RCMNumberOfPointsRangeValidation", new List<string>() { 1.ToString(), 6.ToString() });
            // Hysteresis is limited to 0..99. Changing a bound here means changing both the
            // validator and its string argument.
            ValidationManager.SetRuleFor<int>(() => TrippingCurveHysteresis, new RangeValidator<int>(0, 99), "RCMTrippingCurveHysteresisRangeValidation", new List<string>() { 0.ToString(), 99.ToString() });
        }

        // Class Attribute
        /// <summary>
        /// List of the tripping curve points 
        /// </summary>
        [DataMember]
        public List<CRCMTrippingCurvePointA80> CurvePoints
        {
            get;
            set;
        }

        /// <summary>
        /// Number of Points
        /// </summary>
        [DataMember]
        public int NumberOfPoints
        {
            get;
            set;
        }

        /// <summary>
        /// Tripping Curve Hysteresis
        /// </summary>
        [DataMember]
        public int TrippingCurveHysteresis
        {
            get;
            set;
        }

        // IValue members
        public override String Value { get { return String.Empty.ToString(CultureInfo.InvariantCulture); } }
        public override String ToFormattedString(string format, IFormatProvider provider) { return Value; }
        public override string DefaultUnit { get { return ""; } }
    }
    /// <summary>
    /// Defines all the parameters related to the RCM output configurations
    /// </summary>
    [DataContract]
    public class CSectionContentRCMOutputA80
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CSectionContentRCMOutputA80()
        {
            ValidationManager validation = new ValidationManager();
        }

        /// <summary>
        /// Initialize the validation Manager of this class
        /// </summary>
        public void InitializeValidation()
        {
            // No rules are registered, so validation for an output has nothing to check beyond an
            // empty manager. The manager is null until this method is called.
            ValidationManager = new ValidationManager();
        }

        #region <<<<<<<<<<<<<<< Attribute >>>>>>>>>>>>>>>>
        /// <summary>
        /// Output Type: e.g. IDn alarm, IDn pre-alarm
        /// </summary>
        [DataMember]
        public RCMOutputType OutputType
        {
            get;
            set;
        }

        /// <summary>
        /// Output state: e.g. Energized, De-Energized
        /// </summary>
        [DataMember]
        public OutputType OutputState
        {
            get;
            set;
        }

        #endregion

        #region <<<<<<<<<<<<<<< Method >>>>>>>>>>>>>>>>
        public ValidationManager ValidationManager
        {
            get;
            set;
        }
        #endregion
    }
    /// <summary>
    /// Defines all the parameters related to the RCM output configurations
    /// </summary>
    [DataContract]
    public class CSectionContentRCMOutputsA80 : CCfgSectionContentBase, ICfgSectionContentRCMOutputs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CSectionContentRCMOutputsA80() 
        {
            ValidationManager validation = new ValidationManager();
            // The output list starts empty, so a freshly built section serializes with zero
            // outputs rather than a null list.
            Outputs = new List<CSectionContentRCMOutputA80>();
        }

        /// <summary>
        /// Initialize the validation Manager of this class
        /// </summary>
        public override void InitializeValidation()
        {
            // Only the base reset runs here, so the manager for this section holds no rules of its
            // own.
            base.InitializeValidation();
        }

        #region <<<<<<<<<<<<<<< Attribute >>>>>>>>>>>>>>>>
        /// <summary>
        /// List of the Outputs
        /// </summary>
        [DataMember]
        public List<CSectionContentRCMOutputA80> Outputs
        {
            get;
            set;
        }
        #endregion

        #region IValue members
        public override String Value { get { return String.Empty.ToString(CultureInfo.InvariantCulture); } }
        public override String ToFormattedString(string format, IFormatProvider provider) { return Value; }
        public override string DefaultUnit { get { return ""; } }
        #endregion
    }
    /// <summary>
    /// Defines all the parameters related to the RCM input configurations
    /// </summary>
    [DataContract]
    public class CSectionContentRCMInputA80 : CCfgSectionContentBase, ICfgSectionContentRCMInput
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CSectionContentRCMInputA80()
        {
            ValidationManager validation = new ValidationManager();
        }


        /// <summary>
        /// Initialize the validation Manager of this class
        /// </summary>
        public override void InitializeValidation()
        {
            // Only the base reset runs here, so the input section has no range rules.
            base.InitializeValidation();
        }

        #region <<<<<<<<<<<<<<< Attribute >>>>>>>>>>>>>>>>
        /// <summary>
        /// Input Type: e.g. Re-Arm external, Logic selectivity
        /// </summary>
        [DataMember]
        public RCMInputType InputType
        {
            get;
            set;
        }

        /// <summary>
        /// Input state: e.g. Active, Not active
        /// </summary>
        [DataMember]
        public InputType InputState
        {
            get;
            set;
        }
        #endregion

        #region IValue members
        public override String Value { get { return String.Empty.ToString(CultureInfo.InvariantCulture); } }
        public override String ToFormattedString(string format, IFormatProvider provider) { return Value; }
        public override string DefaultUnit { get { return ""; } }
        #endregion
    }
    /// <summary>
    /// Defines all the parameters related to the RCM common configurations
    /// </summary>
    [DataContract]
    public class CSectionContentRCMGeneralSettingsA80 : CCfgSectionContentBase, ICfgSectionContentRCMGeneralSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CSectionContentRCMGeneralSettingsA80()
        {
            ValidationManager validation = new ValidationManager();
        }

        /// <summary>
        /// Initialize the validation Manager of this class
        /// </summary>
        public override void InitializeValidation()
        {
            // The base call comes first so that the two delay rules below land on the manager that
            // is kept.
            base.InitializeValidation();

            // The IDn delay accepts 0 to 10 inclusive of both ends as passed to RangeValidator.
            // 0d.ToString() and 10d.ToString() give "0" and "10" in any culture.
            ValidationManager.SetRuleFor<double>(() => DelayOnIdnAlarmStart, new RangeValidator<double>(0, 10), "RCMDelayOnIdnAlarmStartRangeValidation", new List<string>() { 0d.ToString(), 10d.ToString() });
            // The Ipe delay uses the same 0..10 window as IDn but its own message key, so the two
            // can be reported separately.
            ValidationManager.SetRuleFor<double>(() => DelayOnIpeAlarmStart, new RangeValidator<double>(0, 10), "RCMDelayOnIpeAlarmStartRangeValidation", new List<string>() { 0d.ToString(), 10d.ToString() });
        }

        #region <<<<<<<<<<<<<<< Attribute >>>>>>>>>>>>>>>>
        /// <summary>
        /// Duration of the captured long curves in seconds
        /// </summary>
        [DataMember]
        public RCMAverageRMSCurvesStreamPeriod LongCurvesStreamPeriod
        {
            get;
            set;
        }

        /// <summary>
        /// Define the event that can trigger the curves capture e.g. None (periodically), Trip, Pre-alarm
        /// </summary>
        [DataMember]
        public RCMAverageRMSCurvesTriggeringEvent LongCurvesTriggeringEvent
        {
            get;
            set;
        }

        /// <summary>
        /// Trigger synchronization: e.g. Free/Locked
        /// </summary>
        [DataMember]
        public RCMTriggerSynchronization TriggerSynchronization
        {
            get;
            set;
        }

        /// <summary>
        /// Validation type, e.g. Neutral-ground/Earth-ground
        /// </summary>
        [DataMember]
        public RCMValidationType ValidationType
        {
            get;
            set;
        }

        /// <summary>
        /// Sensor configuration: e.g. MONO, COMBINED
        /// </summary>
        [DataMember]
        public RCMSensorConfiguration SensorConfiguration
        {
            get;
            set;
        }

        /// <summary>
        /// Filtering time for the IDn alarm set
        /// </summary>
        [DataMember]
        public double DelayOnIdnAlarmStart
        {
            get;
            set;
        }

        /// <summary>
        /// Filtering time for the Ipe alarm set
        /// </summary>
        [DataMember]
        public double DelayOnIpeAlarmStart
        {
            get;
            set;
        }

        /// <summary>
        /// IpeMeasureActivation
        /// </summary>
        [DataMember]
        public RCMIpeMeasureActivation IpeMeasureActivation
        {
            get;
            set;
        }
        #endregion

        #region IValue members
        public override String Value { get { return String.Empty.ToString(CultureInfo.InvariantCulture); } }
        public override String ToFormattedString(string format, IFormatProvider provider) { return Value; }
        public override string DefaultUnit { get { return ""; } }
        #endregion
    }
    /// <summary>
    /// Defines all the parameters related to the RCM Significant Variation configurations
    /// </summary>
    [DataContract]
    public class CSectionContentRCMSignificantVariationA80 : CCfgSectionContentBase, ICfgSectionContentRCMSignificantVariation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CSectionContentRCMSignificantVariationA80()
        {
            ValidationManager validation = new ValidationManager();
        }

        /// <summary>
        /// Initialize the validation Manager of this class
        /// </summary>
        public override void InitializeValidation()
        {
            // The base call comes first, because it replaces the manager that the four rules below
            // are added to.
            base.InitializeValidation();

            // Filter gain is kept in 0..100 for the IDn part.
            ValidationManager.SetRuleFor<int>(() => IdnSignificantVariationFilterGain, new RangeValidator<int>(0, 100), "RCMSignificantVariationFilterGainRangeValidation", new List<string>() { 0.ToString(), 100.ToString() });
            // Triggering offset is limited to 0..65535, the range of an unsigned 16-bit value,
            // although the property is an int.
            ValidationManager.SetRuleFor<int>(() => IdnSignificantVariationTriggeringOffset, new RangeValidator<int>(0, 65535), "RCMSignificantVariationTriggeringOffsetRangeValidation", new List<string>() { 0.ToString(), 65535.ToString() });
            // The Ipe rule reuses the IDn message key, so an out-of-range Ipe gain shows the same
            // message text as the IDn one.
            ValidationManager.SetRuleFor<int>(() => IpeSignificantVariationFilterGain,  new RangeValidator<int>(0, 100), "RCMSignificantVariationFilterGainRangeValidation", new List<string>() { 0.ToString(), 100.ToString() });
            // The Ipe offset shares the 0..65535 range and the message key of the IDn offset.
            ValidationManager.SetRuleFor<int>(() => IpeSignificantVariationTriggeringOffset, new RangeValidator<int>(0, 65535), "RCMSignificantVariationTriggeringOffsetRangeValidation", new List<string>() { 0.ToString(), 65535.ToString() });
        }

        #region <<<<<<<<<<<<<<< Attribute >>>>>>>>>>>>>>>>
        /// <summary>
        /// Activation of the Significant variation event
        /// </summary>
        [DataMember]
        public RCMSignificantVariationEventActivation SignificantVariationEventActivation
        {
            get;
            set;
        }

        /// <summary>
        /// Period for the Stream of Significant variation event
        /// </summary>
        [DataMember]
        public RCMAverageStreamPeriod StreamPeriodSignificantVariationEvent
        {
            get;
            set;
        }

        /// <summary>
        /// Filter Gain of the feature for the Idn part
        /// </summary>
        [DataMember]
        public int IdnSignificantVariationFilterGain
        {
            get;
            set;
        }

        /// <summary>
        /// Triggering offset of the feature for the Idn part
        /// </summary>
        [DataMember]
        public int IdnSignificantVariationTriggeringOffset
        {
            get;
            set;
        }

        /// <summary>
        /// Filter Gain of the feature for the Ipe part
        /// </summary>
        [DataMember]
        public int IpeSignificantVariationFilterGain
        {
            get;
            set;
        }

        /// <summary>
        /// Triggering offset of the feature for the Ipe part
        /// </summary>
        [DataMember]
        public int IpeSignificantVariationTriggeringOffset
        {
            get;
            set;
        }
        #endregion

        #region IValue members
        public override String Value { get { return String.Empty.ToString(CultureInfo.InvariantCulture); } }
        public override String ToFormattedString(string format, IFormatProvider provider) { return Value; }
        public override string DefaultUnit { get { return ""; } }
        #endregion
    }
    /// <summary>
    /// Defines a Tariff In Progress value
    /// </summary>
    [DataContract]
    public class CTariffInProgress : CValue, Setup.ITariffInProgress
    {
        private int m_TariffCount;
        private int m_TariffInProgress;

        public CTariffInProgress()
        {
            // A new instance reports zero tariffs and tariff number zero until the properties are
            // set.
            m_TariffCount = 0;
            m_TariffInProgress = 0;
        }

        /// <summary>
        /// Get/set the tariff count value
        /// </summary>
        [DataMember]
        public int TariffCount
        {
            get
            {
                return m_TariffCount;
            }
            set
            {
                m_TariffCount = value;
            }
        }

        /// <summary>
        /// Get/set the current tariff number
        /// </summary>
        [DataMember]
        public int CurrentTariffNumber
        {
            get
            {
                return m_TariffInProgress;
            }
            // The setter stores the current tariff number with no check against TariffCount, so
            // any int is accepted.
            set
            {
                m_TariffInProgress = value;
            }
        }

        /// <summary>
        /// For each configuration variable, a Value property is required.
        /// Returns a string containing a value of the variable
        /// </summary>
        public override string Value
        {
            get
            {
                // The text value is always empty. The tariff data is carried only by the two data
                // members.
                return String.Empty.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// For each configuration variable, a DefaultUnit property is required.
        /// Returns a string containing the default unit
        /// </summary>
        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// For each configuration variable, a ToFormattedString method is required.
        /// Converts and formats the value of this instance according the provider parameter and applies the specified format to the string.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // The format and the provider are ignored, so the result is always the same empty
            // string as Value.
            return Value;
        }
    }
    /// <summary>
    /// Defines a Module Number via a specific parameter class: as it is useless to monitor the module number,
    /// CParam class has been prefered than CValue to avoid to useless Monitoring items (faster, uses less resource for Trap Daemon).
    /// </summary>
    [DataContract]
    public class CModuleNumberParam : CParam
    {
        private int m_ModuleNumber;

        public CModuleNumberParam()
        {
            // Zero is the module number until it is set.
            m_ModuleNumber = 0;
        }

        /// <summary>
        /// <para>Get/set the module number.</para>
        /// </summary>
        [DataMember]
        public int ModuleNumber
        {
            get
            {
                return m_ModuleNumber;
            }
            set
            {
                m_ModuleNumber = value;
            }
        }

        /// <summary>
        /// Defines if this object contains are redundant param
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Two params are equal only when both are CModuleNumberParam with the same
            // ModuleNumber. A null argument or another type gives false.
            bool ret = false;
            if(obj is CModuleNumberParam)
                ret = (obj as CModuleNumberParam).ModuleNumber == this.ModuleNumber;
            return ret;
        }
    }
    /// <summary>
    /// Defines a phase shift Value
    /// </summary>
    [DataContract]
    public class CPhaseShift : CValue, IPhaseShift
    {
        private double m_Degree;

        /// <summary>
        /// Constructor
        /// </summary>
        public CPhaseShift()
        {
        }

        public CPhaseShift(string phase)
        {
            m_Degree = Convert.ToDouble(phase);
        }

        public CPhaseShift(double phase)
        {
            m_Degree = phase;
        }

        /// <summary>
        /// Degree Phase shift value
        /// </summary>
        [DataMember]
        public double Degree
        {
            get
            {
                return m_Degree;
            }
            set
            {
                m_Degree = value;
            }
        }

        /// <summary>
        /// For each variable, a Value property is required
        /// Returns a string containing a value of the variable
        /// </summary>
        public override string Value
        {
            get
            {
                // The invariant culture keeps the text stable across machines, for example 12.5 is
                // always "12.5", never "12,5".
                return Degree.ToString(CultureInfo.InvariantCulture);
            }
        }


        /// <summary>
        /// For each variable, a ToFormattedString method is required
        /// Converts and formats the value of this instance according the provider parameter and applies the specified format to the string.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Unlike Value, this follows the caller's format and provider. A null provider falls
            // back to the current culture.
            return Degree.ToString(format, provider);
        }

        /// <summary>
        /// Default unit for 
        /// Phase shift
        /// </summary>
        public override string DefaultUnit
        {
            // The unit is the degree sign. It is not appended by Value or ToFormattedString.
            get { return "°"; }
        }
    }
    /// <summary>
    /// Sumup of the Energy value, the  tariff list in progress and the number of tariffs.
    /// </summary>
    [DataContract]
    public class CEnergyByTariff : CValue, IEnergyByTariff
    {
        public CEnergyByTariff()
        {
            // A new instance starts with an empty tariff list, and both counts are zero.
            TariffList = new List<CValue>();
        }

        /// <summary>
        /// The tariff count
        /// </summary>
        [DataMember]
        public int TariffCount
        {
            get;
            set;
        }

        /// <summary>
        /// The tariff in progress 
        /// </summary>
        [DataMember]
        public int TariffInProgress
        {
            get;
            set;
        }

        /// <summary>
        /// The tariff list
        /// </summary>
        [DataMember]
        public List<CValue> TariffList
        {
            get;
            set;
        }

        /// <summary>
        /// <para>Implements the <see cref="IValue.Value"></see> property.</para>
        /// </summary>
        public override string Value
        {
            get { return string.Join(", ", TariffList.ConvertAll(t => t.Value)); }
        }

        /// <summary>
        /// <para>Implements the <see cref="IValue.ToFormattedString(string, IFormatProvider)"></see> method.</para>
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider) { return Value; }

        /// <summary>
        /// <para>Implements the <see cref="ICounterValue.DefaultUnit"></see> property.</para>
        /// </summary>
        public override string DefaultUnit { get { return ""; } }
    }
    /// <summary>
    /// A class that defines a collection of one ore more <see cref="T:Ixvetia.Framework.Alarm.IBasicAlarm"/> as well as the name of the service
    /// that is associated with the alarms.
    /// </summary>
    [DataContract]
    public class CBasicAlarms : CValue, IBasicAlarms
    {
        #region Class members
        List<IBasicAlarm> m_alarms;
        #endregion

        #region Constructor(s)
        /// <summary>
        /// Default constructor
        /// </summary>
        public CBasicAlarms()
        {
            // The list starts empty so that Alarms is non-null on a new instance. Deserialization
            // does not run this constructor.
            m_alarms = new List<IBasicAlarm>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// <![CDATA[Returns or sets an array of <see cref="IBasicAlarm">IBasicAlarm</see> objects]]>
        /// </summary>
        [DataMember]
        public List<IBasicAlarm> Alarms
        {
            get
            {
                return m_alarms;
            }
            set
            {
                m_alarms = value;
            }
        }
        #endregion

        /// <summary>
        /// <para>Implements the <see cref="IValue.Value"></see> property.</para>
        /// </summary>
        public override string Value
        {
            get
            {
                return Alarms.ToString();
            }
        }

        /// <summary>
        /// <para>Implements the <see cref="IValue.ToFormattedString(string, IFormatProvider)"></see> method.</para>
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider) { return Value; }

        /// <summary>
        /// <para>Implements the <see cref="ICounterValue.DefaultUnit"></see> property.</para>
        /// </summary>
        public override string DefaultUnit { get { return string.Empty; } }
    }
    /// <summary>
    /// A class that defines a collection of one ore more <see cref="CCustomAlarm"/> as well as the name of the service
    /// that is associated with the alarms.
    /// </summary>
    [DataContract]
    public class CCustomAlarms : CValue, ICustomAlarms
    {
        #region Class members
        List<ICustomAlarm> m_CustomAlarms;
        #endregion

        #region Constructor(s)
        /// <summary>
        /// Default constructor
        /// </summary>
        public CCustomAlarms()
        {
            // The list starts empty. Deserialization leaves it as it is in the payload.
            m_CustomAlarms = new List<ICustomAlarm>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// <![CDATA[Returns or sets an array of <see cref="CCustomAlarm">CCustomAlarm</see> objects]]>
        /// </summary>
        [DataMember]
        public List<ICustomAlarm> CustomAlarms
        {
            get
            {
                return m_CustomAlarms;
            }
            set
            {
                m_CustomAlarms = value;
            }
        }
        #endregion

        /// <summary>
        /// <para>Implements the <see cref="IValue.Value"></see> property.</para>
        /// </summary>
        public override string Value
        {
            get
            {
                return m_CustomAlarms.ToString();
            }
        }

        /// <summary>
        /// <para>Implements the <see cref="IValue.ToFormattedString(string, IFormatProvider)"></see> method.</para>
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider) { return Value; }

        /// <summary>
        /// <para>Implements the <see cref="ICounterValue.DefaultUnit"></see> property.</para>
        /// </summary>
        public override string DefaultUnit { get { return string.Empty; } }
    }
    /// <summary>
    /// A class that defines a collection of one ore more <see cref="T:Ixvetia.Framework.Alarm.IThresholdAlarm"/> as well as the name of the service
    /// that is associated with the alarms.
    /// </summary>
    [DataContract]
    public class CThresholdAlarms : CValue, IThresholdAlarms
    {
        #region Class members
        List<IThresholdAlarm> m_thresholdAlarms;
        #endregion

        #region Constructor(s)
        /// <summary>
        /// Default constructor
        /// </summary>
        public CThresholdAlarms()
        {
            // The list starts empty on construction. It is not reset after deserialization.
            m_thresholdAlarms = new List<IThresholdAlarm>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// <para>Returns or sets an array of <see cref="T:Ixvetia.Framework.Alarm.CThresholdAlarm">CThresholdAlarm</see> objects.</para>
        /// </summary>
        [DataMember]
        public List<IThresholdAlarm> ThresholdAlarms
        {
            get
            {
                return m_thresholdAlarms;
            }
            set
            {
                m_thresholdAlarms = value;
            }
        }
        #endregion

        /// <summary>
        /// <para>Implements the <see cref="IValue.Value"></see> property.</para>
        /// </summary>
        public override string Value
        {
            get
            {
                return m_thresholdAlarms.ToString();
            }
        }

        /// <summary>
        /// <para>Implements the <see cref="IValue.ToFormattedString(string, IFormatProvider)"></see> method.</para>
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider) { return Value; }

        /// <summary>
        /// <para>Implements the <see cref="ICounterValue.DefaultUnit"></see> property.</para>
        /// </summary>
        public override string DefaultUnit { get { return string.Empty; } }
    }
    /// <summary>
    /// Defines the configuration sections available for a device.
    /// </summary>
    [DataContract]
    public class CAvailableCfgSections : CValue, IAvailableCfgSections
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public CAvailableCfgSections()
        {
            // The section list starts empty. A deserialized instance holds whatever the payload
            // carries.
            ConfigurationSections = new List<ConfigurationSection>();
        }

        #region Class attributes
        /// <summary>
        /// A list of keys that are used to determine what leaf services are used in a certain configuration.
        /// </summary>
        [DataMember]
        public IList<ConfigurationSection> ConfigurationSections
        {
            get;
            set;
        }

        /// <summary>
        /// Define if the device type is good (can stay false after a cold start)
        /// </summary>
        [DataMember]
        public bool IsDeviceTypeIsGood
        {
            get;
            set;
        }

        /// <summary>
        /// double value to represent the JBus version
        /// Is set to zero if the version is undefined (not known)
        /// </summary>
        [DataMember]
        public double JBusVersion
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// <para>Implements the <see cref="IValue.Value"></see> property.</para>
        /// </summary>
        public override string Value
        {
            get
            {
                // The text value is always empty. The sections, the device type flag and the
                // version are carried only by the data members.
                return String.Empty;
            }
        }

        /// <summary>
        /// <para>Implements the <see cref="IValue.ToFormattedString(string, IFormatProvider)"></see> method.</para>
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider) { return Value; }

        /// <summary>
        /// <para>Implements the <see cref="ICounterValue.DefaultUnit"></see> property.</para>
        /// </summary>
        public override string DefaultUnit { get { return String.Empty; } }
    }
    /// <summary>
    /// Inner class for configurable sections
    /// </summary>
    [DataContract]
    public class ConfigurationSection
    {
        #region Constructor(s)
        /// <summary>
        /// Default constructor
        /// </summary>
        public ConfigurationSection()
        {
        }
        #endregion

        #region Class attributes
        /// <summary>
        /// Returns or sets the type of the configurable submodule.
        /// </summary>
        [DataMember]
        public string Type
        {
            get;
            set;
        }

        /// <summary>
        /// Returns or sets the name of the configurable submodule.
        /// </summary>
        [DataMember]
        public string Name
        {
            get;
            set;
        }
        #endregion
    }
    /// <summary>
    /// DataContractSerializer does not run this constructor when it deserializes. ValidationManager
    /// is not a data member, so a deserialized instance has no manager until InitializeValidation
    /// is called. PropertyDependencyDictionary is null if the payload leaves it out.
    /// </summary>
    [DataContract]
    public abstract class CCfgSectionContentBase : CValue, ICfgSection
    {
        public CCfgSectionContentBase()
        {
            // The constructor creates a manager so the property is never null on a new instance.
            // InitializeValidation replaces it, so any rule added before that call is dropped.
            ValidationManager = new Ixvetia.Validation.ValidationManager();
            PropertyDependencyDictionary = new Dictionary<string, CPropertyDependencyItem>();          
        }

        /// <summary>
        /// Derived classes must call this first and then add their rules. The reverse order would
        /// add rules to a manager that this call then discards.
        /// </summary>
        public virtual void InitializeValidation()
        {
            ValidationManager = new Ixvetia.Validation.ValidationManager();
        }

        /// <summary>
        /// Validation Manager
        /// </summary>
        public Ixvetia.Validation.ValidationManager ValidationManager
        { 
            get; 
            set; 
        }

        [DataMember]
        public Dictionary<String, CPropertyDependencyItem> PropertyDependencyDictionary
        {
            get;
            set;
        }
    }
    /// <summary>
    /// This class is used to produce enum string in CConstant A53
    /// </summary>
    [DataContract]
    public class EnumValue
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public EnumValue() 
        {
            // Both strings start empty and not null, so consumers can concatenate them without a
            // null check.
            EnumString = String.Empty;
            EnumStringId = String.Empty;
        }

        /// <summary>
        /// Returns or sets the JBus enum int stored by an Enum in A52
        /// </summary>
        [DataMember]
        public int Value
        {
            get;
            set;
        }

        /// <summary>
        /// Return or sets the string id of the language file for the enum.
        /// </summary>
        [DataMember]
        public string EnumStringId
        {
            get;
            set;
        }

        /// <summary>
        /// Return or sets the enum string.
        /// </summary>
        [DataMember]
        public string EnumString
        {
            get;
            set;
        }
    }
}
