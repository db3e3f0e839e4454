/*
 * Stores a meter reading as a raw number plus its unit name as a string, and exposes that name as
 * the UNIT_TYPE enum through MeterType. Text output multiplies the number by the factor MeterType
 * supplies and reports the related default unit. So Value and DefaultUnit both describe the
 * converted figure, not the stored one.
 */
using System;
using Rennetix.Services;
using System.Globalization;
using System.Xml.Serialization;
using Ixvetia.Common.Misc.Extensions;

namespace Rennetix.Services
{
    [System.Runtime.Serialization.DataContractAttribute]
    public class CMeterValue : CValue, IMeterValue
    {
        [System.Runtime.Serialization.DataMemberAttribute]
        public double MeterValue
        {
            get;
            set;
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string UnitType
        {
            get;
            set;
        }
        public UNIT_TYPE MeterType
        {
            get
            {
                // Converts the stored string with ToEnum, passing UNIT_TYPE.none as the fallback.
                UNIT_TYPE _unitstype = this.UnitType.ToEnum<UNIT_TYPE>(UNIT_TYPE.none);
                return _unitstype;
            }
            set
            {
                // Writes UnitType only when the enum name differs from the stored string.
                if (value.ToString() != UnitType)
                {
                    UnitType = value.ToString();
                }
            }
        }

        public override string Value
        {
            get
            {
                // Invariant culture fixes the decimal separator whatever the machine's settings
                // are. ToFormattedString computes the same product but uses the caller's format
                // and provider.
                return (MeterValue * MeterType.GetFactorToconvertActualUnitTypeToDefaultUnitType()).ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return (MeterValue * MeterType.GetFactorToconvertActualUnitTypeToDefaultUnitType()).ToString(format,provider);
        }

        public override string DefaultUnit
        {
            get
            {
                return MeterType.RelatedDefaultUnitType().ToString();
            }
        }
    }
}
