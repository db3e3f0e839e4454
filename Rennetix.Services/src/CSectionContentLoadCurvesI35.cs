using Rennetix.Services.Setup;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// This adds SpecificSettings to the base load-curve section. It re-declares
    /// ICfgSectionContentLoadCurve, which it already gets from its base class.
    /// </summary>
    [DataContract]
    public class CSectionContentLoadCurvesI35 : CSectionContentLoadCurves, Rennetix.Services.Setup.ICfgSectionContentLoadCurve
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the CSectionContentLoadCurvesI35 class.
        /// </summary>
        public CSectionContentLoadCurvesI35() { }

        #endregion

        #region Properties

        /// <summary>
        /// Gets oder sets List off specific measurement settings.
        /// </summary>
        [DataMember]
        public SpecificSettingsTI SpecificSettings { get; set; }

        #endregion
    }
}
