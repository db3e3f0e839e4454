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
    #region TrippingCurve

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
    /// Defines a RCM tripping curve point, e.g. the current and leakage current of a point 
    /// </summary>
    [DataContract]
    public class CRCMTrippingCurvePointA80
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CRCMTrippingCurvePointA80() 
        {
            ValidationManager validation = new ValidationManager();
        }

        #region <<<<<<<<<<<<<<< Method >>>>>>>>>>>>>>>>
        public ValidationManager ValidationManager
        {
            get;
            set;
        }

        /// <summary>
        /// Initialize the rules of the validation
        /// </summary>
        public void InitializeValidation()
        {
            // This class does not derive from CCfgSectionContentBase, so it owns its manager. The
            // manager is created here and not in the constructor, so ValidationManager stays null
            // until this method runs.
            ValidationManager = new ValidationManager();
            // SystemCurrent is a double because the upper bound of 4294000000 is larger than
            // int.MaxValue (2147483647). The bound strings use the current culture's formatting.
            ValidationManager.SetRuleFor<double>(() => SystemCurrent, new RangeValidator<double>(0, 4294000000), "RCMTrippingCurvePointIsystemRangeValidation", new List<string>() { 0.ToString(), 4294000000.ToString() });
            // Leakage current for a point is an int in 5..30000. Zero and negative values fail.
            ValidationManager.SetRuleFor<int>(() => LeakageCurrent, new RangeValidator<int>(5, 30000), "RCMTrippingCurvePointLeakageRangeValidation", new List<string>() { 5.ToString(), 30000.ToString() });
        }
        #endregion

        #region <<<<<<<<<<<<<<< Attribute >>>>>>>>>>>>>>>>
        /// <summary>
        /// The system current of the point
        /// </summary>
        [DataMember]
        public double SystemCurrent
        {
            get;
            set;
        }

        /// <summary>
        /// The leakage current of the point
        /// </summary>
        [DataMember]
        public int LeakageCurrent
        {
            get;
            set;
        }
        #endregion
    }
    #endregion

    #region Output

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

    #endregion

    #region Input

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
    #endregion

    #region GeneralSettings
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


    #endregion

    #region SignificantVariation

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
    #endregion
}

namespace Rennetix.Services
{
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
}

namespace Rennetix.Services
{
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
}

namespace Rennetix.Services
{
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
}

namespace Rennetix.Services
{
    /// <summary>
    /// Defines a Crest factor Value
    /// </summary>
    [DataContract]
    public class CCrestFactor : CValue, ICrestFactor
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CCrestFactor()
        {            
        }

        /// <summary>
        /// Crest factor value
        /// </summary>
        [DataMember]
        public double CrestFactor
        {
            get;
            set;
        }

        /// <summary>
        /// For each variable, a Value property is required
        /// Returns a string containing a value of the variable
        /// </summary>
        public override string Value
        {
            get
            {
                // The invariant culture is used here, so the decimal separator is always a dot.
                return this.CrestFactor.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// For each variable, a DefaultUnit property is required
        /// Returns a string containing the default unit
        /// </summary>
        public override string DefaultUnit
        {
            get { return string.Empty; }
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
            // The caller's format and provider apply. For example, format "F2" on 1.414 gives
            // "1.41" under the invariant culture.
            return this.CrestFactor.ToString(format, provider);
        }
    }
}

namespace Rennetix.Services
{
    /// <summary>
    /// Defines a Counter Value
    /// </summary>
    public class CCounter : CValue, ICounter
    {
        /// <summary>
        /// CounterValue Value
        /// </summary>
        public int CounterValue
        {
            get;
            set;
        }

        /// <summary>
        /// For each variable, a Value property is required
        /// Returns a string containing a value of the variable
        /// </summary>
        public override string Value
        {
            get
            {
                // This uses the current culture, unlike the invariant text of the other value
                // classes. Negative numbers therefore take the local sign format.
                return CounterValue.ToString();
            }
        }

        /// <summary>
        /// For each variable, a DefaultUnit property is required
        /// Returns a string containing the default unit
        /// </summary>
        public override string DefaultUnit
        {
            get { return ""; }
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
            // The caller's format applies. For example, "D5" on 42 gives "00042".
            return CounterValue.ToString(format, provider);
        }

        public CCounter()
        {
        }
    }
}

namespace Rennetix.Services
{
    /// <summary>
    /// Defines a Harmonics Value
    /// </summary>
    [DataContract]
    public class CHarmonics : CValue, IHarmonics, IObsolete
    {
        private SerializableDictionary<ushort, double> m_harmonics;

        /// <summary>
        /// Constructor
        /// </summary>
        public CHarmonics()
        {
            // The parameterless constructor starts with an empty dictionary. The other constructor
            // keeps the dictionary it is given, including null.
            m_harmonics = new SerializableDictionary<ushort, double>();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CHarmonics(SerializableDictionary<ushort, double> harmonics)
        {
            m_harmonics = harmonics;
        }

        /// <summary>
        /// Harmonics in percent of the fundamental rank
        /// </summary>
        [DataMember]
        public SerializableDictionary<ushort, double> HarmonicsInPercent
        {
            get
            {
                return m_harmonics;
            }
            set
            {
                m_harmonics = value;
            }
        }

        /// <summary>
        /// For each variable, a Value property is required
        /// Returns a string containing all the values of the structure per phase on its own line.
        /// </summary>
        [XmlIgnore]
        public override string Value
        {
            get
            {
                string strValue = "";
                double diValue = 0.0;

                // A null dictionary yields an empty string instead of throwing.
                if (HarmonicsInPercent != null)
                {
                    foreach (var one in HarmonicsInPercent)
                    {
                        if (HarmonicsInPercent.TryGetValue(one.Key, out diValue))
                        {
                            if (HarmonicsInPercent.TryGetValue(one.Key, out diValue))
                            {
                                // Each rank is written on its own line. For example, rank 3 at 4.2
                                // gives "Rank 3: 4.2%\n" under a dot-decimal culture, because the
                                // number uses the current culture. An empty dictionary gives "".
                                strValue += "Rank " + one.Key.ToString() + ": " + diValue.ToString() + DefaultUnit + "\n";
                            }
                            else
                            {
                                throw new ConcCfgException(string.Format(CultureInfo.InvariantCulture, "Error during the access of the rank: {0}.", one));
                            }
                        }
                    }
                }

                return strValue;
            }
        }

        /// <summary>
        /// For each variable, a ToFormattedString method is required.
        /// Converts and formats the value of this instance according the provider parameter and applies the specified format to the string.
        /// </summary>
        /// <param name="format"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // The format and the provider are ignored, so the multi-line text from Value is
            // returned as is.
            return Value;
        }

        /// <summary>
        /// For each variable, a DefaultUnit property is required
        /// Returns a string containing the default unit
        /// </summary>
        [XmlIgnore]
        public override string DefaultUnit
        {
            // The percent sign is part of each line that Value produces, so changing it changes
            // that text.
            get { return "%"; }
        }
    }
}

namespace Rennetix.Services
{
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
            get { return TariffList.ToString(); }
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
}

namespace Rennetix.Services
{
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
}

namespace Rennetix.Services
{
    /// <summary>
    /// Custom alarm object for monitoring
    /// </summary>
    [DataContract]
    public class CCustomAlarm : ICustomAlarm
    {

        #region Constructor(s)
        /// <summary>
        /// Default constructor
        /// </summary>
        public CCustomAlarm()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// <para>Implements the <see cref="IAlarm.AlarmId">AlarmId</see> member of the <see cref="T:Ixvetia.Framework.Alarm.IAlarm"/> interface.</para>
        /// </summary>
        [DataMember]
        public string AlarmId
        {
            get;
            set;
        }
       
        /// <summary>
        /// <para>Gets or sets the alarm type.</para>
        /// </summary>
        [DataMember]
        public ALARM_TYPE AlarmType
        {
            get;
            set;
        }

        /// <summary>
        /// <para>Gets or sets the alarm severity.</para>
        /// </summary>
        [DataMember]
        public ALARM_SEVERITY AlarmSeverity
        {
            get;
            set;
        }

        /// <summary>
        /// <para>Implements the <see cref="IAlarm.AlarmStatus">AlarmStatus</see> member of the <see cref="T:Ixvetia.Framework.Alarm.IAlarm"/> interface.</para>
        /// </summary>
        [DataMember]
        public ALARM_STATUS AlarmStatus
        {
            get;
            set;
        }

        /// <summary>
        /// <para>Gets or sets the alarm verification state.</para>
        /// </summary>
        [DataMember]
        public ALARM_VERIFIED AlarmVerification
        {
            get;
            set;
        }

		/// <summary>
		/// <para>Gets or sets the alarm start date.</para>
		/// </summary>
		[DataMember]
		public DateTime StartDate
        {
            get;
           set;
        }

		/// <summary>
		/// <para>Gets or sets the alarm duration.</para>
		/// </summary>
		[DataMember]
        public TimeSpan Duration
        {
            get;
            set;
        }

        #endregion

        #region IValue members
        /// <summary>
        /// <para>Implements the <see cref="IValue.Value"></see> property.</para>
        /// </summary>
        public string Value { get { return AlarmId.ToString(); } }

        /// <summary>
        /// <para>Implements the <see cref="IValue.DefaultUnit"></see> property.</para>
        /// </summary>
        public string DefaultUnit { get { return ""; } }

        /// <summary>
        /// <para>Implements the <see cref="ICounterValue.LastUpdateDate"></see> property.</para>
        /// </summary>
        public DateTime LastUpdateDate
        {
            // The last update time is the alarm start time, so it does not move while the alarm
            // lasts.
            get { return StartDate; }
        }

        /// <summary>
        /// <para>Gets the name of the service associated with the <see cref="T:Ixvetia.Framework.Alarm.ICustomAlarms">CustomAlarms</see>.</para>
        /// </summary>
        public string ServiceName
        {
            // Reading ServiceName always throws NotImplementedException, so callers must not read
            // it on this type.
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// <para>Implements the <see cref="IValue.ToFormattedString()"></see> method.</para>
        /// </summary>
        public virtual string ToFormattedString() { return ToFormattedString("G"); }

        /// <summary>
        /// <para>Implements the <see cref="IValue.ToFormattedString(string)">ToFormattedString(string)</see> method.</para>
        /// </summary>
        public virtual string ToFormattedString(string format) { return ToFormattedString(format, NumberFormatInfo.CurrentInfo); }

        /// <summary>
        /// <para>Implements the <see cref="IValue.ToFormattedString(IFormatProvider)">ToFormattedString(IFormatProvider)</see> method.</para>
        /// </summary>
        public virtual string ToFormattedString(IFormatProvider provider) { return ToFormattedString("G", provider); }

        /// <summary>
        /// <para>Implements the <see cref="IValue.ToFormattedString(string, IFormatProvider)"></see> method.</para>
        /// </summary>
        public string ToFormattedString(string format, IFormatProvider provider) { return Value; }

        #endregion

    }
}

namespace Rennetix.Services
{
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
}

namespace Rennetix.Services
{
    #region IThresholdAlarm
    /// <summary>
    /// Generic Alarm object
    /// </summary>
    [DataContract]
    public class CThresholdAlarm : IThresholdAlarm
    {

        #region Constructor(s)
        /// <summary>
        /// Default constructor
        /// </summary>
        public CThresholdAlarm()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the  THreshold Alarm id.
        /// </summary>
        [DataMember]
        public THRESHOLD_ALARMID AlarmId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Current Threshold value
        /// </summary>
        [DataMember]
        public CValue CurrentThresholdValue
        {
            get;
            set;
        }

		/// <summary>
		/// Gets or sets the Alarm duration value.
		/// </summary>
		[DataMember]
        public TimeSpan AlarmDuration
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Alarm hysteresis value.
        /// </summary>
        [DataMember]
        public ushort Hysteresis
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Alarm TimeOut value.
        /// </summary>
        [DataMember]
        public int SpecifiedTimeOut
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the  Upper Threshold Value.
        /// </summary>
        [DataMember]
        public CValue UpperThresholdValue
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the  Lower Threshold Value.
        /// </summary>
        [DataMember]
        public CValue LowerThresholdValue
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the  Threshold Type.
        /// </summary>
        [DataMember]
        public THRESHOLD_TYPE ThresholdType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the  output alarm.
        /// </summary>
        [DataMember]
        public string OutputAlarm
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the  AlarmStatus.
        /// </summary>
        [DataMember]
        public ALARM_STATUS AlarmStatus
        {
            get;
            set;
        }
        #endregion

        #region IValue members
        /// <summary>
        /// <para>Implements the <see cref="IValue.Value"></see> property.</para>
        /// </summary>
        public string Value { get { return CurrentThresholdValue.Value.ToString(); } }

        /// <summary>
        /// <para>Implements the <see cref="IValue.DefaultUnit"></see> property.</para>
        /// </summary>
        public string DefaultUnit { get { return CurrentThresholdValue.DefaultUnit.ToString(); } }

        /// <summary>
        /// <para>Implements the <see cref="ICounterValue.LastUpdateDate"></see> property.</para>
        /// </summary>
        public DateTime LastUpdateDate
        {
            // The current local time is returned on every read, so two reads differ. It does not
            // record when the alarm changed.
            get { return DateTime.Now; }
        }

        /// <summary>
        /// <para>Gets the name of the service associated with the <see cref="T:Ixvetia.Framework.Alarm.IThresholdAlarms">ThresholdAlarms</see>.</para>
        /// </summary>
        public string ServiceName
        {
            // Reading ServiceName always throws NotImplementedException.
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// <para>Implements the <see cref="IValue.ToFormattedString()"></see> method.</para>
        /// </summary>
        public virtual string ToFormattedString() { return ToFormattedString("G"); }

        /// <summary>
        /// <para>Implements the <see cref="IValue.ToFormattedString(string)">ToFormattedString(string)</see> method.</para>
        /// </summary>
        public virtual string ToFormattedString(string format) { return ToFormattedString(format, NumberFormatInfo.CurrentInfo); }

        /// <summary>
        /// <para>Implements the <see cref="IValue.ToFormattedString(IFormatProvider)">ToFormattedString(IFormatProvider)</see> method.</para>
        /// </summary>
        public virtual string ToFormattedString(IFormatProvider provider) { return ToFormattedString("G", provider); }

        /// <summary>
        /// <para>Implements the <see cref="IValue.ToFormattedString(string, IFormatProvider)"></see> method.</para>
        /// </summary>
        public string ToFormattedString(string format, IFormatProvider provider) { return CurrentThresholdValue.ToFormattedString(format, provider); }

        #endregion

    }
    #endregion
}

namespace Rennetix.Services
{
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
}

namespace Rennetix.Services
{
    /// <summary>
    /// Marks an interface as a leaf service
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface, AllowMultiple = false)]
    public sealed class AttrIsLeaf : Attribute
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public AttrIsLeaf()
        {
        }
    }

    /// <summary>
    /// A class that defines a basic alarm: its id and its status.
    /// </summary>
    [DataContract]
    public class CBasicAlarm : CValue, IBasicAlarm
    {
        #region Class members
        string m_alarmID;
        bool m_status;
        #endregion

        #region Constructor(s)
        /// <summary>
        /// Default constructor
        /// </summary>
        public CBasicAlarm()
        {
        }

        /// <summary>
        /// Constructor with index
        /// </summary>
        /// <param name="index">Index of alarm</param>
        public CBasicAlarm(int index)
        {
            // The index is zero-based and the name is one-based. Index 0 gives "IProductAlarm1",
            // and index 4 gives "IProductAlarm5".
            ServiceName = string.Format("IProductAlarm{0}", index + 1);
        }
        #endregion

        #region Properties

        /// <summary>
        /// <para>Returns or sets the alarm id.  An example of some alarmIDs for UPS are, "SNMP_UPS_FAN_FAIL",
        /// "SNMP_UPS_AMBIENT_TEMPERATURE_LOW", etc.</para>
        /// </summary>
        [DataMember]
        public string AlarmID
        {
            get
            {
                return m_alarmID;
            }
            set
            {
                m_alarmID = value;
            }
        }

        /// <summary>
        /// <para>Returns or sets the alarm status (true = active).</para>
        /// </summary>
        [DataMember]
        public bool Status
        {
            get
            {
                return m_status;
            }
            set
            {
                m_status = value;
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
                // The status text comes from bool.ToString, so it is always "True" or "False"
                // whatever the culture.
                return m_status.ToString(CultureInfo.InvariantCulture);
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
}

namespace Rennetix.Services
{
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
}

namespace Rennetix.Services
{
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
}

namespace Rennetix.Services
{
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
