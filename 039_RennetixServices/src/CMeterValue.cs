/*
 * Holds a meter reading together with its unit, which is stored as text in UnitType, and scales
 * the reading when rendering it. MeterType is the typed view of that text. Setting it writes the
 * enum name; reading it converts the text back through ToEnum, passing UNIT_TYPE.none as the
 * fallback argument. Value and ToFormattedString both multiply MeterValue by the factor the unit
 * type supplies, and DefaultUnit names the related default unit.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
    using Ixvetia.Common.Misc.Extensions;

    /// <summary>
    /// Implements the container for MeterValue
    /// </summary>
    [DataContract]
    public class CMeterValue : CValue, IMeterValue 
    {
        #region IMeterValue Members
        private double m_meterValue;
        /// <summary>
        /// MeterValue Accessor
        /// </summary>
        [DataMember]
        public double MeterValue
        {
            get
            {
                return m_meterValue;
            }
            set
            {
                m_meterValue = value;                
            }
        }

        /// <summary>
        /// This text is the only serialized form of the unit; MeterType has no DataMember and is
        /// derived from it.
        /// </summary>
        private string m_UnitType;
        /// <summary>
        /// UnitType Accessor.
        /// </summary>
        [DataMember]
        public string UnitType
        {
            set 
            {
                m_UnitType = value;
            }
            get
            {
                return m_UnitType;
            }
        }

        /// <summary>
        /// MeterType 
        /// </summary>
        public UNIT_TYPE MeterType
        {
            set
            {
                // Skips the write when the stored text already holds this enum name.
                if (value.ToString() != UnitType)
                {
                    UnitType = value.ToString();
                }
            }
            get
            {
                return UnitType.ToEnum<UNIT_TYPE>(UNIT_TYPE.none);
            }

        }

        #endregion
        #region IValue Members

        public override string Value
        {
            get
            {
                // With a factor of 1000, a reading of 2.5 gives "2500". Value uses the invariant
                // culture, while ToFormattedString applies the caller's format and provider to the
                // same product.
                return (MeterValue * MeterType.GetFactorToconvertActualUnitTypeToDefaultUnitType()).ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
           return (MeterValue * MeterType.GetFactorToconvertActualUnitTypeToDefaultUnitType()).ToString(format, provider);
        }

        public override string DefaultUnit
        {
            get { return MeterType.RelatedDefaultUnitType().ToString(); }
        }
        #endregion
    }
}
