/*
 * A configuration section content holding the load curves list plus the point count and log size
 * settings; its CValue members exist only to meet the base class and return empty text.
 */
namespace Rennetix.Services
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.Serialization;
    using Ixvetia.Validation;
    using Rennetix.Services.Setup;

    [DataContract]
    public class CSectionContentLoadCurves : CCfgSectionContentBase, ICfgSectionContentLoadCurve, ICfgSectionMemory
    {

        public CSectionContentLoadCurves()
        {
            // Starts empty, so a new section reports no load curves until some are added.
            this.LoadCurves = new List<CLoadCurve>();
        }

        #region ICfgSectionContentLoadCurve

        [DataMember]
        public IList<CLoadCurve> LoadCurves { get; set; }

        [DataMember]
        public Int32 MaxPoints { get; set; }

        #endregion

        #region ICfgSectionMemory
        [DataMember]
        public Int32 LogSize { get; set; }

        #endregion
        /// <summary>
        /// Not used, but must be implemented as "CCfgSectionContentBase" has "override" on it
        /// </summary>
        public override string Value
        {
            get
            {
                String s = String.Empty;
                // ToString with a culture on an empty string gives back that same empty string, so
                // Value is always empty.
                return s.ToString(CultureInfo.InvariantCulture);
            }
        }
        public override string DefaultUnit
        {
            get { return String.Empty; }
        }
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }
    }
}
