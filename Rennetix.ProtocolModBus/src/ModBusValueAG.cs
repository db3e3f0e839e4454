/*
 * Turns raw registers into a scaled display string once, when Initialize is called with a unit, a
 * scale, a ValType name and an optional encoding. Value and DefaultUnit then just return the
 * stored text, and both are empty before that call. Conversion goes through
 * ModBusVariableConversion.BaseValue. No-data results then become null, and numeric results are
 * divided by the scale.
 */
using log4net;
using Rennetix.Services;
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.ProtocolModBus
{
    [DataContract]
    public class ModBusValueAG : ModBusValue
    {
        ILog m_Log = LogManager.GetLogger(typeof(ModBusValueAG));

        private string _unit = string.Empty;
        private string _value = string.Empty;

        public ModBusValueAG()
            : base()
        {
        }

        public override string Value
        {
            get
            {
                return _value;
            }
        }

        public override string DefaultUnit
        {
            get
            {
                return _unit;
            }
        }

        /// <summary>
        /// The unit is stored even when there are no registers. The value is only recomputed when
        /// at least one register is present, so an empty array keeps the previous value.
        /// </summary>
        public void Initialize(string unit, string scale, string type, int? encoding)
        {
            _unit = unit;

            if (ValueAsRegisters.Length != 0)
            {
                ValType cur_type;
                // The parse result is not checked, so a name that matches no member leaves
                // cur_type at the enum's default value.
                Enum.TryParse(type, out cur_type);

                double cur_scale = 1;
                // Commas become dots so that "0,1" and "0.1" both parse. An unparsable scale is
                // logged and 1 is used instead, which skips the division later.
                if (double.TryParse(scale.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out cur_scale) == false)
                {
                    m_Log.ErrorFormat("Impossible to convert this scale:{0} into a double => We apply a scale of 1 by default!!!", scale);
                    cur_scale = 1;
                }

                _value = ConvertValue(cur_type, cur_scale, encoding);
            }
        }

        /// <summary>
        /// Example: BaseValue returns "1234" and the scale is 10, giving "123.4". Text equal to
        /// reserved or infinity, in any letter case, becomes null. Date types and BYTE_ASCII keep
        /// their text unscaled.
        /// </summary>
        private string ConvertValue(ValType valType, double scale, int? encoding)
        {
            var value = ModBusVariableConversion.BaseValue(ValueAsRegisters, valType, encoding);
            // Trimming and turning commas into dots lets culture-formatted numbers from
            // ConvertData parse with the invariant culture.
            var lValue = value.Trim().Replace(',', '.');
            if (value.ToLower() == "reserved" || value.ToLower() == "infinity")
            {
                value = null;
            }
            else
            {
                switch (valType)
                {
                    case ValType.BYTE_ASCII:
                    case ValType.INT_DATE_MS:
                    case ValType.INT_DATE:
                    case ValType.INT_DATE_MS_S:
                    case ValType.INT_DATE_MS_S_UNIX:
                    case ValType.INT_DATE_HM_S:
                        break;
                    default:
                        if (scale != 1)
                        {
                            double dValue;
                            // Text that does not parse as a number, such as hex or dotted version
                            // output, throws here and is returned unscaled.
                            try
                            {
                                dValue = Convert.ToDouble(lValue, CultureInfo.InvariantCulture);
                                dValue = dValue / scale;
                                value = dValue.ToString("G", CultureInfo.InvariantCulture);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        break;
                }
            }
            return value;
        }
    }
}
