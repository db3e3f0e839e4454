/*
 * Groups the analogical inputs and their meters into one configuration section content. The
 * constructor starts both lists empty, and the overridden text members Value, ToFormattedString
 * and DefaultUnit all yield an empty string.
 */
using Rennetix.Services.Setup;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentAnalogicalInputsECI : CCfgSectionContentBase, ICfgSectionContentAnalogicalInputs
    {
        public CSectionContentAnalogicalInputsECI()
        {
            AnaLogicInputs = new List<CSectionContentAnalogicalInputECI>();
            Meters = new List<IAnalogicMeter>();
        }


        public override string Value
        {
            get
            {
                string str = string.Empty;
                // Calling ToString with a culture on a string returns the same text, so Value is
                // always empty.
                return str.ToString(CultureInfo.InvariantCulture);
            }
        }
        /// <summary>
        /// Return the value formatted
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // The format and provider arguments are ignored; the result is always the empty Value.
            return Value;
        }

        public override string DefaultUnit
        {
            get
            {
                return "";
            }
        }

        [DataMember]
        public List<CSectionContentAnalogicalInputECI> AnaLogicInputs { get; set; }

        [DataMember]
        public List<IAnalogicMeter> Meters { get; set; }

        public int MaxMeters
        {
            get
            {
                // A fixed limit of 2; nothing in this class checks the Meters list against it.
                return 2;
            }
        }
    }
}
