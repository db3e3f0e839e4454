/*
 * Holds a single integer count for data-contract transfer, defaulting to 0 with the parameterless
 * constructor. Value prints it with the invariant culture, e.g. 12 gives "12", and
 * ToFormattedString returns the same text, so format and provider are ignored.
 */
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.Services
{
    [DataContract]
    public class CStatesNumber : CValue, IStatesNumber
    {
        public CStatesNumber()
        { }

        /// <summary>
        /// Stores the argument as given; negative counts are not rejected.
        /// </summary>
        public CStatesNumber(int inputStatesNumber)
        {
            m_StatesNumber = inputStatesNumber;
        }

        public override string Value
        {
            get
            {
                return m_StatesNumber.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string DefaultUnit
        {
            get
            {
                return String.Empty;
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        int m_StatesNumber;
        [DataMember]
        public int StatesNumber
        {
            get { return m_StatesNumber; }
            set { m_StatesNumber = value; }
        }
    }
}
