namespace Rennetix.Services
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Rennetix.Services.Setup;

    /// <summary>
    ///   Define Overview datas
    /// </summary>
    [DataContract]
    public class CSectionContentOverview : CCfgSectionContentBase, ICfgSectionContentOverview
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CSectionContentOverview"/> class.
        /// </summary>
        public CSectionContentOverview()
            : base()
        {
        }

        #endregion

        /// <summary>
        /// Gets or sets the number of arcs detected.
        /// </summary>
        [DataMember]
        public int ArcDetectedCount
        {
            get;
            set;
        }

        [DataMember]
        public string ControlBoardSerialNumber
        {
            get;
            set;
        }

        [DataMember]
        public string ControlBoardVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Keyed by integer, one version string for each sensing board; the dictionary is not
        /// created here, so it is null until assigned.
        /// </summary>
        [DataMember]
        public Dictionary<int,string> SensingBoardVersion
        {
            get;
            set;
        }

        [DataMember]
        public ResysSystemStatus SystemStatus
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the CSectionContentOverview as a string.
        /// </summary>
        public override string Value
        {
            // This always returns an empty string, because the overview has no single value.
            get
            {
                string returnedValue = string.Empty;
                return returnedValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Retrun the default unit
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            return this.Value;
        }
    }
}
