/*
 * Wraps a list of ITemprature entries for data-contract transfer, created empty in the
 * constructor, with an empty DefaultUnit. Value and ToFormattedString return List<T>.ToString,
 * which is the list's type name, so no temperatures appear in the text.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CTempratures : CValue, ITempratures
    {
        public CTempratures()
        {
            temperatures = new List<ITemprature>();
        }

        public override string Value
        {
            get { return temperatures.ToString(); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }

        List<ITemprature> temperatures;
       [DataMember]
        public List<ITemprature> Temperatures
        {
            get { return temperatures; }
            set { temperatures = value; }
        }
    }
}
