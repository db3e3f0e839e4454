/*
 * Holds one OutputStatusType value for data-contract transfer; the parameterless constructor
 * leaves it at the type's default. Value and ToFormattedString both return the status's plain
 * ToString text, so format and provider have no effect.
 */
using System;
using System.Runtime.Serialization;
using Rennetix.Services.States;


namespace Rennetix.Services
{
    [DataContract]
    public class COutputStatus : CValue, IOutputStatus
    {
        public COutputStatus()
        { }

        OutputStatusType m_Status;
        [DataMember]
        public OutputStatusType Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        public override string Value
        {
            get
            {
                return m_Status.ToString();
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
    }
}
