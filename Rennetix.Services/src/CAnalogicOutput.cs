/*
 * Describes one analog output by unit, output type, name and an identifier, as a CValue. It holds
 * no reading, so only DefaultUnit has text, taken from the unit enum.
 */
namespace Rennetix.Services
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class CAnalogicOutput : CValue, IAnalogicOutput
    {
        [DataMember]
        public AnalogicalIOUnit Unit { get; set; }

        [DataMember]
        public AnalogicalOutputType Type { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public long SeviceId { get; set; }

        public override string Value
        {
            get
            {
                return string.Empty;
            }
        }

        public override string DefaultUnit
        {
            get
            {
                // Gives the Unit enum member name, or its number if no member matches.
                return Unit.ToString();
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // format and provider are ignored.
            return string.Empty;
        }
    }
}
