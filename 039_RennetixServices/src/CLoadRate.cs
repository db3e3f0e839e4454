/*
 * Holds a load rate as a double percentage and presents it with a "%" unit. Value formats with the
 * invariant culture, so 75.5 gives "75.5", while ToFormattedString uses the caller's format and
 * provider. The percentage is stored as given: nothing limits it to 0–100, and the parameterless
 * constructor leaves it at 0.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.Services
{   
    /// <summary>
    /// Implements the container for LoadRate
    /// </summary>
    [DataContract]
    public class CLoadRate : CValue, ILoadRate
    {
        protected double m_Percentage;

        #region Constructors

        public CLoadRate()
        {
        }

        public CLoadRate(double percentage)
        {
            m_Percentage = percentage;
        }

        #endregion        

        #region IValue Members

        public override string Value
        {
            get { return this.Percentage.ToString(CultureInfo.InvariantCulture); }
        }

        public override string DefaultUnit
        {
            get { return "%"; }
        }
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Percentage.ToString(format, provider);
        }
        #endregion

        #region ILoadRate Members
        /// <summary>
        /// Percentage Accessor
        /// </summary>
        [DataMember]
        public double Percentage
        {
            get
            {
                return m_Percentage;
            }
            set
            {
                m_Percentage = value;
            }
        }
        #endregion
    }
}
