using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Ixvetia.Framework.Extension;
using Rennetix.Services.Setup;
using Rennetix.Services.Common;

namespace Rennetix.Services
{
    /// <summary>
    /// A class that allows to define a load measure.
    /// </summary>
    [DataContract]
    public class CLoadCurve
    {

        #region Construction
        /// <summary>
        /// This describes one load. Each flag selects one quantity to log for that load, and the
        /// flags are independent of each other.
        /// </summary>
        public CLoadCurve() { }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the name of the load.
        ///</summary>
        [DataMember]
        public string LoadName { get; set; }


        /// <summary>
        /// Gets or sets whether the load is used
        ///</summary>
        [DataMember]
        public bool IsLoadUsed { get; set; }

        /// <summary>
        /// The positive and negative kW flags are separate members, so both directions can be
        /// selected together.
        /// </summary>
        [DataMember]
        public bool IsKWPositive { get; set; }

        [DataMember]
        public bool IsKWNegative { get; set; }

        [DataMember]
        public bool IsKVarPositive { get; set; }

        [DataMember]
        public bool IsKVarNegative { get; set; }

        [DataMember]
        public bool IsKVA { get; set; }

        /// <summary>
        /// Gets or sets the load number
        ///</summary>
        [DataMember]
        public int LoadNumber { get; set; }

        #endregion
    }



    /// <summary>
    /// A class that implements the maintenance - loads curves setup.
    /// 
    /// As used in service layer configuration file.
    /// </summary>
    [DataContract]
    public class CSectionContentLoadCurves : CCfgSectionContentBase, ICfgSectionContentLoadCurve
    {
        #region Construction

        /// <summary>
        /// LoadCurves starts empty. MaxPoints and LogSize start at 0 and are not checked by any
        /// rule here.
        /// </summary>
        public CSectionContentLoadCurves()
        {
            LoadCurves = new List<CLoadCurve>();
        }
        #endregion

        #region ICfgSectionContentLoadCurves Members

        [DataMember]
        public IList<CLoadCurve> LoadCurves { get; set; }

        [DataMember]
        public int MaxPoints { get; set; }

        [DataMember]
        public int LogSize { get; set; }

        #endregion

        #region IValue Members
        /// <summary>
        /// This always yields an empty string.
        /// </summary>
        public override string Value
        {
            get
            {
                // Return the value as string
                var value = string.Empty;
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
            return Value;
        }
        #endregion

    }
}
