/*
 * Defines gateway value contracts built on CValue: a load rate in percent, single impulse meters
 * and lists of them, periodic meters grouping impulse meters, a lookup from raw unit codes to
 * InputExtendedUnit, and parameters for reading diagnostic events. Each CValue subclass supplies
 * Value as a text form, DefaultUnit, and ToFormattedString for caller-controlled formatting. Where
 * a single reading exists, Value uses the invariant culture and ToFormattedString uses the
 * caller's format and provider. Collection-holding classes create empty lists in their
 * constructors.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
    #region CValue : Generic Value classes
    /// <summary>
    /// CLoadRate class
    /// </summary>
    [DataContract]
    public class CLoadRate: CValue, ILoadRate
    {
        #region private members
        /// <summary>
        /// Protected, so subclasses can write it without going through Percentage; it starts at 0
        /// when the parameterless constructor is used.
        /// </summary>
        protected double m_Percentage;
        #endregion

        #region public
        public CLoadRate()
        {
        }
        /// <summary>
        /// Stores the value with no range check; 120 or -5 is kept as given.
        /// </summary>
        public CLoadRate(double percentage)
        {
            this.m_Percentage = percentage;
        }
        #endregion

        #region overrides
        public override string Value
        {
            // The invariant culture makes 12.5 come out as "12.5" under any thread culture, never
            // "12,5".
            get { return this.Percentage.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }
        
        public override string DefaultUnit
        {
            get { return "%"; }
        }
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Unlike Value, this honours the caller's culture: format "F1" with a French provider
            // turns 12.5 into "12,5".
            return this.Percentage.ToString(format, provider);
        }
        #endregion

        #region properties
        /// <summary>
        /// Load Rate as a percentage
        /// </summary>
        [DataMember]
        public double Percentage
        {
            get { return m_Percentage; }
            set { m_Percentage = value; }
        }
        #endregion
    }

    /// <summary>
    /// Wraps a list of impulse meters; the constructor makes it empty, but the setter can replace
    /// it with null.
    /// </summary>
    [DataContract]
    public class CImpulseMeters : CValue, IInputMeters
    {
        #region public
        public CImpulseMeters()
        {
            this.Meters = new System.Collections.Generic.List<CImpulseMeter>();
        }
        [DataMember]
        public System.Collections.Generic.List<CImpulseMeter> Meters { get; set; }
        #endregion

        #region overrides
        public override string Value
        {
            // List<T>.ToString returns the list's type name, so this text does not contain the
            // meter readings.
            get { return this.Meters.ToString(); }
        }
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }
        public override string DefaultUnit
        {
            get { return ""; }
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// CImpulseMeter class, representing an instantaneous value of the meter
    /// </summary>
    [DataContract]
    public class CImpulseMeter : CValue
    {
        #region constructors
        /// <summary>
        /// Every field is set explicitly: strings start empty rather than null, numbers start at 0,
        /// and Weight starts at 1.
        /// </summary>
        public CImpulseMeter()
        {
            _index = 0;
            _meterValue = 0;
            _name = "";
            _unit = "";
            _enable = false;
            _maxValue = 0;
            _isReset = false;
            _weight = 1;
        }

        /// <summary>
        /// Copies all eight fields through the source's properties. String fields share the same
        /// immutable instances. A null argument throws NullReferenceException.
        /// </summary>
        public CImpulseMeter(CImpulseMeter meter)
        {
            _index = meter.Index;
            _meterValue = meter.MeterValue;
            _name = meter.Name;
            _unit = meter.Unit;
            _enable = meter.Enable;
            _maxValue = meter.MaxValue;
            _isReset = meter.IsReset;
            _weight = meter.Weight;
        }
        #endregion

        #region fields
        private int _index;
        private double _meterValue;
        private string _name;
        private string _unit;
        private bool _enable;
        private bool _isReset;
        /// <summary>
        /// MaxValue is a ulong, while the reading itself is a double.
        /// </summary>
        private ulong _maxValue;
        private double _weight;
        #endregion

        #region properties
        [DataMember]
        public double MeterValue
        {
            get { return _meterValue; }
            set { _meterValue = value; }
        }
        [DataMember]
        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }
        [DataMember]
        public double Weight
        {
            get { return _weight; }
            set { _weight = value; }
        }
        [DataMember]
        public UInt64 MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }
        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        [DataMember]
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }
        [DataMember]
        public bool Enable
        {
            get { return _enable; }
            set { _enable = value; }
        }
        [DataMember]
        public bool IsReset
        {
            get { return _isReset; }
            set { _isReset = value; }
        }
        public override string Value
        {
            get
            {
                // Uses the invariant culture, like CLoadRate.Value, so the text does not depend on
                // the server's locale.
                return this.MeterValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        public override string DefaultUnit
        {
            // The unit is per meter, so it returns whatever Name-independent Unit was set, an
            // empty string by default.
            get { return this.Unit; }
        }
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
           return this.MeterValue.ToString(format, provider);
        }
        #endregion
    }

    /// <summary>
    /// Groups impulse meters for one input with its weight, enable flag, extended unit and input
    /// number; Weight is an auto-property here, so it defaults to 0, unlike CImpulseMeter's 1.
    /// </summary>
    [DataContract]
    public class CPeriodicMeter : CValue, IPeriodicMeter
    {
        #region public
        public CPeriodicMeter()
        {
           
            Meters = new System.Collections.Generic.List<CImpulseMeter>();
        }
        [DataMember]
        public System.Collections.Generic.List<CImpulseMeter> Meters { get; set; }
        [DataMember]
        public double Weight { get; set; }
        [DataMember]
        public bool Enable { get; set; }
        [DataMember]
        public InputExtendedUnit ExtendedUnit { get; set; }
        [DataMember]
        public Int32 InputNumber { get; set; }
        #endregion
        #region overrides
        public override string Value
        {
            // Always an empty string, so ToFormattedString also yields empty text regardless of
            // format.
            get { return ""; }
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }
        #endregion
    }

    /// <summary>
    /// Holds the meters typed as the IPeriodicMeter interface rather than as CPeriodicMeter, so any
    /// implementation can be stored.
    /// </summary>
    [DataContract]
    public class CPeriodicMeters : CValue, IPeriodicMeters
    {
        #region public
        public CPeriodicMeters()
        {
            this.PeriodicMeters = new System.Collections.Generic.List<IPeriodicMeter>();
        }
        public override string Value
        {
            // As in CImpulseMeters, this is the list's type name, not its contents.
            get { return this.PeriodicMeters.ToString(); }
        }
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        [DataMember]
        public System.Collections.Generic.List<IPeriodicMeter> PeriodicMeters { get; set; }
        #endregion
    }

    #region extensions
    public static class ExtensionInputUnit
    {
        /// <summary>
        /// Compares the raw code with each listed member's integer value and returns that member; a
        /// code matching none of the cases, for example one read from a device with an unknown
        /// unit, returns None. C# requires distinct case labels, so the listed members must have
        /// distinct values.
        /// </summary>
        public static InputExtendedUnit GetExtendedInputUnit(ushort unitExtend)
        {
            InputExtendedUnit retVal;

            switch (unitExtend)
            {
                case ((int)InputExtendedUnit.Wh): { retVal = InputExtendedUnit.Wh; break; }
                case ((int)InputExtendedUnit.varh): { retVal = InputExtendedUnit.varh; break; }
                case ((int)InputExtendedUnit.VAh): { retVal = InputExtendedUnit.VAh; break; }
                case ((int)InputExtendedUnit.m3): { retVal = InputExtendedUnit.m3; break; }
                case ((int)InputExtendedUnit.Nm3): { retVal = InputExtendedUnit.Nm3; break; }
                case ((int)InputExtendedUnit.J): { retVal = InputExtendedUnit.J; break; }
                case ((int)InputExtendedUnit.Imp): { retVal = InputExtendedUnit.Imp; break; }

                case ((int)InputExtendedUnit.None): { retVal = InputExtendedUnit.None; break; }

                case ((int)InputExtendedUnit.kWh): { retVal = InputExtendedUnit.kWh; break; }
                case ((int)InputExtendedUnit.kvarh): { retVal = InputExtendedUnit.kvarh; break; }
                case ((int)InputExtendedUnit.kVAh): { retVal = InputExtendedUnit.kVAh; break; }
                case ((int)InputExtendedUnit.km3): { retVal = InputExtendedUnit.km3; break; }
                case ((int)InputExtendedUnit.kNm3): { retVal = InputExtendedUnit.kNm3; break; }
                case ((int)InputExtendedUnit.kJ): { retVal = InputExtendedUnit.kJ; break; }
                case ((int)InputExtendedUnit.kImp): { retVal = InputExtendedUnit.kImp; break; }

                case ((int)InputExtendedUnit.MWh): { retVal = InputExtendedUnit.MWh; break; }
                case ((int)InputExtendedUnit.Mvarh): { retVal = InputExtendedUnit.Mvarh; break; }
                case ((int)InputExtendedUnit.MVAh): { retVal = InputExtendedUnit.MVAh; break; }
                case ((int)InputExtendedUnit.Mm3): { retVal = InputExtendedUnit.Mm3; break; }
                case ((int)InputExtendedUnit.MNm3): { retVal = InputExtendedUnit.MNm3; break; }
                case ((int)InputExtendedUnit.MJ): { retVal = InputExtendedUnit.MJ; break; }
                case ((int)InputExtendedUnit.MImp): { retVal = InputExtendedUnit.MImp; break; }

                case ((int)InputExtendedUnit.GWh): { retVal = InputExtendedUnit.GWh; break; }
                case ((int)InputExtendedUnit.Gvarh): { retVal = InputExtendedUnit.Gvarh; break; }
                case ((int)InputExtendedUnit.GVAh): { retVal = InputExtendedUnit.GVAh; break; }
                case ((int)InputExtendedUnit.Gm3): { retVal = InputExtendedUnit.Gm3; break; }
                case ((int)InputExtendedUnit.GNm3): { retVal = InputExtendedUnit.GNm3; break; }
                case ((int)InputExtendedUnit.GJ): { retVal = InputExtendedUnit.GJ; break; }
                default: { retVal = InputExtendedUnit.None; break; }
            }

            return retVal;
        }
    }
    #endregion

    #region CDiagnosticData : Diagnostic
    /// <summary>
    /// CDiagnosticEventsParam class
    /// </summary>
    [DataContract]
    public class CDiagnosticEventsParam
    {
        public CDiagnosticEventsParam()
        {
            // New parameter objects default to all events, with NoOfReads at 2, the top of the
            // documented 0 to 2 range; nothing here clamps later assignments.
            FilteringOption = EventFilteringOption.AllEvents;
            NoOfReads = 2; // get maximum count by default
        }

        #region properties

        /// <summary>
        /// Slave Index in XML file
        /// </summary>
        [DataMember]
        public EventPositionIndex PositionIndex { get; set; }

        [DataMember]
        public EventFilteringOption FilteringOption { get; set; }

        /// <summary>
        /// number of reads 0 -> 2
        /// </summary>
        [DataMember]
        public int NoOfReads { get; set; }
        #endregion
    }
    #endregion
}
