/*
 * Configuration section content that holds only a serializable list of advanced inputs; it has no
 * single scalar value, so Value, the formatted string and the unit are all empty.
 */
using System;
using System.Runtime.Serialization;
using Ixvetia.Validation; 
using Rennetix.Services.Setup;

namespace Rennetix.Services
{


    [DataContract]
    public class CSectionContentInputsA17 : CCfgSectionContentBase, ICfgSectionContentInputs
    {
        public CSectionContentInputsA17()
        {
            // Starts empty so callers can add inputs without a null check; deserialization skips
            // constructors, so then the list comes only from the data.
            Inputs = new System.Collections.Generic.List<CfgInputA17IN>();
        }

        [DataMember]
        public System.Collections.Generic.List<CfgInputA17IN> Inputs { get; set; }

        public override string Value
        {
            get { return string.Empty.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get
            {
                return "";
            }
        }
    }

}
