/*
 * Holds and serializes the list of CfgAnalogicalOutput entries for one configuration section.
 * Value is always an empty string and ToFormattedString returns the same, so the section has no
 * summary text. The three derived classes add no members; they exist as separate data-contract
 * types, which by default take their class names as contract names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentAnalogicalOutputs : CCfgSectionContentBase, Setup.ICfgSectionContentAnalogicalOutputs
    {
        #region IValue Implementation
        public override string Value
        {
            get
            {
                string _val = string.Empty;
                return _val.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        #endregion IValue Implementation

        public CSectionContentAnalogicalOutputs() 
        {
            // The list starts empty. After DataContractSerializer deserialization the constructor
            // is skipped, so the list is whatever the payload held.
            AnalogicalOutputs = new List<CfgAnalogicalOutput>();
        }

        #region ICfgSectionContentAnalogicalOutputs
        [DataMember]
        public List<CfgAnalogicalOutput> AnalogicalOutputs { get; set; }
        #endregion // ICfgSectionContentAnalogicalOutputs
    }

    [DataContract]
    public class CSectionContentAnalogicalOutputsA40v2 : CSectionContentAnalogicalOutputs
    {
        public CSectionContentAnalogicalOutputsA40v2() : base() { }
    }

    [DataContract]
    public class CSectionContentAnalogicalOutputsA40v3 : CSectionContentAnalogicalOutputs
    {
        public CSectionContentAnalogicalOutputsA40v3() : base() { }
    }

    [DataContract]
    public class CSectionContentAnalogicalOutputsA60 : CSectionContentAnalogicalOutputs
    {
        public CSectionContentAnalogicalOutputsA60() : base() { }
    }
}
