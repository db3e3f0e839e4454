/*
 * Wraps a list of CRFScanFreeResult items as a serializable CValue whose only data member is
 * Results, and gives an empty string for Value, DefaultUnit and ToFormattedString.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rennetix.Services
{


    [DataContract]
    public class CRFScanFreeResults : CValue
    {
        private List<CRFScanFreeResult> _Results;

        /// <summary>
        /// DataContractSerializer skips constructors when deserializing, so Results then comes only
        /// from the serialized data.
        /// </summary>
        public CRFScanFreeResults()
        {
            this.Results = new List<CRFScanFreeResult>();
        }

        [DataMember]
        public List<CRFScanFreeResult> Results
        {
            get { return _Results; }
            set { _Results = value; }
        }

        public override string Value
        {
            get { return string.Empty.ToString(CultureInfo.InvariantCulture); }
        }

        public override string DefaultUnit
        {
            get { return String.Empty; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
    }
}
