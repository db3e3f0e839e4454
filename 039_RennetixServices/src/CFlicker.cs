/*
 * Holds a flicker measurement as a double with no unit. Text output and equality both work on the
 * value rounded to four decimals, so readings that differ only beyond that display alike and
 * compare equal.
 */
using System;


using Ixvetia.Common.Misc.Extensions;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CFlicker : CValue, IFlicker
    {
        #region variables internes
        double m_flicker;
        #endregion

        #region constructeurs
        public CFlicker()
        {
        }
        public CFlicker(double flicker)
        {
            m_flicker = flicker;
        }
        #endregion

        #region Accesseurs

        [DataMember()]
        public double Flicker
        {
            get
            {
                return m_flicker;
            }
            set
            {
                // The comparison only skips an identical assignment; the result is the same either
                // way.
                if (m_flicker != value)
                    m_flicker = value;
            }
        }


        #endregion

        #region Implémentation IValue
        [System.Xml.Serialization.XmlIgnore()]
        public override string DefaultUnit
        {
            get { return String.Empty; }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public override string Value
        {
            // Rounds to four decimals before printing, so 0.123456 prints as "0.1235".
            get { return Math.Round(this.Flicker, 4).ToString(CultureInfo.InvariantCulture); }
        }

        public override String ToFormattedString(String format, IFormatProvider provider)
        {
            return Math.Round(this.Flicker, 4).ToString(format, provider);
        }

        public override bool Equals(object obj)
        {
            bool value = false;
            CFlicker flickervalue = obj as CFlicker;
            // Rounds both sides to four decimals, so 0.12341 and 0.12344 both give 0.1234 and
            // compare equal.
            Func<CFlicker, double> InvolvedFlicker = (e) => Math.Round(e.Flicker, 4);
            // Anything that is not a CFlicker, including null, compares unequal.
            if (flickervalue != null)
                value = InvolvedFlicker(flickervalue) == InvolvedFlicker(this);
            return value;
        }
        #endregion
    }
}
