    /*
     * Wraps a list of RF scan results as a value for data-contract serialization. The constructor
     * starts the list empty, and Value, DefaultUnit and ToFormattedString each return an empty
     * string.
     */
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.Serialization;
    using Setup;
    using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CRFScanFreeResults : CValue
    {
        public CRFScanFreeResults()
        {
            // An empty list lets callers add results right after construction.
            this.Results = new List<CRFScanFreeResult>();
        }

        [DataMember]
        public List<CRFScanFreeResult> Results { get; set; }

        public override string Value
        {
            get
            {
                var val = string.Empty;
                // Always empty, because String.ToString with a culture returns the string
                // unchanged.
                return val.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            // Ignores format and provider and returns the empty Value.
            return this.Value;
        }
    }
}
