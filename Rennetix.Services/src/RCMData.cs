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



    #endregion

    #region Input

    #endregion

    #region GeneralSettings


    #endregion

    #region SignificantVariation

    #endregion
}

namespace Rennetix.Services
{
}

namespace Rennetix.Services
{
}

namespace Rennetix.Services
{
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
}

namespace Rennetix.Services
{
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

}

namespace Rennetix.Services
{
}

namespace Rennetix.Services
{
}
