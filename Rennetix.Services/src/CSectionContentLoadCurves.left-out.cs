/*
 * Holds the load curve settings of a configuration section: a list of curves plus two integer
 * limits, MaxPoints and LogSize, exchanged through data-contract serialization. The constructor
 * starts the list empty, and the string outputs Value, DefaultUnit and ToFormattedString each
 * return an empty string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Ixvetia.Framework.Extension;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    /// <summary>
    /// A class that implements the maintenance - loads curves setup.
    /// 
    /// As used in service layer configuration file.
    /// </summary>
    [DataContract]
    public class CSectionContentLoadCurves : CCfgSectionContentBase, ICfgSectionContentLoadCurve
    {
        #region Construction

        public CSectionContentLoadCurves()
        {
            // Starts with an empty list, so callers can add curves straight after construction
            // without a null check.
            LoadCurves = new List<CLoadCurve>();
        }
        #endregion

        #region ICfgSectionContentLoadCurves Members

        [DataMember]
        public IList<CLoadCurve> LoadCurves { get; set; }

        /// <summary>
        /// MaxPoints and LogSize default to 0, and this class registers no validation rules for
        /// them.
        /// </summary>
        [DataMember]
        public int MaxPoints { get; set; }

        [DataMember]
        public int LogSize { get; set; }

        #endregion

        #region IValue Members
        public override string Value
        {
            get
            {
                // Return the value as string
                var value = string.Empty;
                // Always empty, because String.ToString with a culture returns the string
                // unchanged.
                return value.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Ignores format and provider and returns the empty Value.
            return Value;
        }
        #endregion

    }
}
