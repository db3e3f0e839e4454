/*
 * Groups analog outputs into one CValue that implements both the states interface and
 * IAnalogicOutputs. The constructor creates the list empty.
 */
namespace Rennetix.Services
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class CAnalogicOutputs : CValue, Rennetix.Services.States.IAnalogicOutputMeters, IAnalogicOutputs
    {
        public CAnalogicOutputs()
        {
            OutputMeters = new List<IAnalogicOutput>();
        }

        [DataMember]
        public List<IAnalogicOutput> OutputMeters { get; set; }

        public override string Value
        {
            get
            {
                // List ToString gives the list's type name, so no output appears here. If
                // OutputMeters was set to null, this throws.
                return OutputMeters.ToString();
            }
        }

        public override string DefaultUnit
        {
            get
            {
                return "";
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
    }
}
