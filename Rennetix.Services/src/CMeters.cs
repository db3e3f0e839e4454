/*
 * Value object holding a list of CMeter records, created empty by the constructor so meters can be
 * added at once.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CMeters : CValue
                         , IMeters
    {
        public CMeters()
        {
            Meters = new List<CMeter>();
        }

        [DataMember]
        public List<CMeter> Meters
        {
            get;
            set;
        }

        public override string DefaultUnit
        {
            get
            {
                return " ";
            }
        }

        public override string Value
        {
            // List<T> has no ToString override, so this returns the list type name, and it throws
            // if Meters was set to null.
            get { return Meters.ToString(); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
    }
}
