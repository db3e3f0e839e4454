/*
 * Holds one StatusTripState value for data-contract transfer while implementing IStatusTripCount;
 * the parameterless constructor leaves the type's default. Value uses the value's parameterless
 * ToString, and ToFormattedString hands format and provider to its two-argument ToString.
 */
using System;
using System.Runtime.Serialization;
using Rennetix.Services.States;


namespace Rennetix.Services
{
    [DataContract]
    public class CStatusTripState : CValue, IStatusTripCount
    {
        public CStatusTripState()
        { }

        public CStatusTripState(StatusTripState tripState)
        {
            m_tripState = tripState;
        }



        StatusTripState m_tripState;
        [DataMember]
        public StatusTripState StatusTripState
        {
            get { return m_tripState; }
            set { m_tripState = value; }
        }

        public override string Value
        {
            get
            {
                return m_tripState.ToString();
            }
        }

        /// <summary>
        /// No unit is attached: DefaultUnit is empty, so callers get the bare text.
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return String.Empty;
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return m_tripState.ToString(format, provider);
        }
    }

   
}
