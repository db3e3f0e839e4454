/*
 * Carries an event's Date and Duration for serialization. Its displayed Value is always the fixed
 * text "Event", whatever format or provider is passed, and its unit is empty.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CEventValue : CValue
    {
        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public TimeSpan Duration { get; set; }

        public CEventValue() { }

        public override string Value
        {
            get
            {
                return "Event";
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
