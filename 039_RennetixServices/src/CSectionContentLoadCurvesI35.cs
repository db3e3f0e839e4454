/*
 * Load curves section variant that adds one serializable block of specific settings on top of the
 * inherited curve list and sizes.
 */
namespace Rennetix.Services
{
    using System.Runtime.Serialization;
    using Ixvetia.Validation;
    using Rennetix.Services.Setup;

    [DataContract]
    public class CSectionContentLoadCurvesI35 : CSectionContentLoadCurves, ICfgSectionContentLoadCurve
    {
   
        #region ICfgSectionContentLoadCurve

        [DataMember]
        public SpecificSettingsTI SpecificSettings { get; set; }

        #endregion

    }
}
