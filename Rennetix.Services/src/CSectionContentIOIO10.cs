/*
 * Holds a module's input and output settings as one serializable CValue. These are the input and
 * output lists, the hour-fraction, breaker and tariff settings, and the choice lists those
 * settings are picked from. The constructor creates empty input and output lists, then fills three
 * fixed choice lists through the private methods. Each choice pairs a number with a text key built
 * from a prefix and an enum name. The KnownType attributes let the serializer accept the two named
 * output types wherever a CfgInputOutputBase is expected.
 */
using Ixvetia.Validation;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    [KnownType(typeof (CfgLogicalNewA40Output))]
    [KnownType(typeof (CfgLogicalIO10Output))]
    public class CSectionContentIOIO10 : CValue
    {
        /// <summary>
        /// These prefixes are joined to enum names to form the text keys. Field initializers run
        /// before the constructor body, so the prefixes are set before the Assign methods read
        /// them.
        /// </summary>
        private string InputTypeStr = "InputType_";
        private string HourFractionStr = "HourFraction_";
        private string TariffSettingsStr = "TariffSettings_";

        public CSectionContentIOIO10()
        {
            // Both lists start empty rather than null.
            InputsList = new List<CfgInputOutputBase>();
            OutputsList = new List<CfgInputOutputBase>();
            AssignAvailableHFSource();
            AssignAvailableInputs();
            AssignAvailableTariffSource();
        }

        [DataMember]
        public IList<EnumValue> AvailableHFSource { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableInputs { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableTariffSource { get; set; }

        [DataMember]
        public IList<CfgInputOutputBase> InputsList { get; set; }

        [DataMember]
        public IList<CfgInputOutputBase> OutputsList { get; set; }

        [DataMember]
        public int HFIntegrationPeriod { get; set; }

        [DataMember]
        public HourFractionSource HFSource { get; set; }

        [DataMember]
        public Inputs HFInput { get; set; }

        [DataMember]
        public YesNoStatus TripBreakerStatus { get; set; }

        [DataMember]
        public Inputs BreakerInput { get; set; }

        [DataMember]
        public Inputs TripInput { get; set; }

        [DataMember]
        public Inputs DrawerInput { get; set; }

        /// <summary>
        /// The constructor does not fill this list or AvailableInputBreakerFunction, so both stay
        /// null until a caller or deserialization sets them.
        /// </summary>
        [DataMember]
        public IList<EnumValue> TripBreakerFunction { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableInputBreakerFunction { get; set; }

        [DataMember]
        public int TSNumber { get; set; }

        [DataMember]
        public int TSSource { get; set; }

        /// <summary>
        /// Values 0, 1 and 2 map to RTC, Input and COM, giving keys such as HourFraction_RTC.
        /// </summary>
        private void AssignAvailableHFSource()
        {
            AvailableHFSource = new List<EnumValue>();
            AvailableHFSource.Add(new EnumValue
            {
                Value = 0,
                EnumStringId = HourFractionStr + HourFractionSource.RTC.ToString()
            });
            AvailableHFSource.Add(new EnumValue
            {
                Value = 1,
                EnumStringId = HourFractionStr + HourFractionSource.Input.ToString()
            });
            AvailableHFSource.Add(new EnumValue
            {
                Value = 2,
                EnumStringId = HourFractionStr + HourFractionSource.COM.ToString()
            });
        }

        private void AssignAvailableInputs()
        {
            AvailableInputs = new List<EnumValue>();
            AvailableInputs.Add(new EnumValue
            {
                Value = 0,
                EnumStringId = InputTypeStr + Inputs.Input1.ToString()
            });
            AvailableInputs.Add(new EnumValue
            {
                Value = 1,
                EnumStringId = InputTypeStr + Inputs.Input2.ToString()
            });
            AvailableInputs.Add(new EnumValue
            {
                Value = 2,
                EnumStringId = InputTypeStr + Inputs.Input3.ToString()
            });
            AvailableInputs.Add(new EnumValue
            {
                Value = 3,
                EnumStringId = InputTypeStr + Inputs.Input4.ToString()
            });
            // NotUsed takes 255 rather than 4, so the four real inputs keep 0 to 3 and the unused
            // marker stays apart from them.
            AvailableInputs.Add(new EnumValue
            {
                Value = 255,
                EnumStringId = InputTypeStr + Inputs.NotUsed.ToString()
            });
        }

        /// <summary>
        /// Here NotUsed is value 0, unlike in the input list, where it is 255. COM is 1, Inputs is
        /// 2 and TimeSlot is 3.
        /// </summary>
        private void AssignAvailableTariffSource()
        {
            AvailableTariffSource = new List<EnumValue>();
            AvailableTariffSource.Add(new EnumValue
            {
                Value = 0,
                EnumStringId = TariffSettingsStr + TariffSource.NotUsed.ToString()
            });
            AvailableTariffSource.Add(new EnumValue
            {
                Value = 1,
                EnumStringId = TariffSettingsStr + TariffSource.COM.ToString()
            });
            AvailableTariffSource.Add(new EnumValue
            {
                Value = 2,
                EnumStringId = TariffSettingsStr + TariffSource.Inputs.ToString()
            });
            AvailableTariffSource.Add(new EnumValue
            {
                Value = 3,
                EnumStringId = TariffSettingsStr + TariffSource.TimeSlot.ToString()
            });
        }

        #region IValue Members

        /// <summary>
        /// Always returns an empty string, as do ToFormattedString and DefaultUnit, so this content
        /// has no text of its own.
        /// </summary>
        public override string Value
        {
            get
            {
                string strUnit = string.Empty;
                return strUnit.ToString(CultureInfo.InvariantCulture);
            }
        }

        #endregion

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
    }
}
