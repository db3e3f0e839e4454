/*
 * Defines two data contracts for DC load-curve settings. CLoadCurveDC describes one load with a
 * name, number, usage flag and two kW sign flags. The section keeps a list of these loads
 * alongside SpecificSettings.
 */
namespace Rennetix.Services
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class CLoadCurveDC
    {
        public CLoadCurveDC()
        {

        }
        [DataMember]
        public string LoadName { get; set; }
        [DataMember]
        public bool IsLoadUsed { get; set; }
        [DataMember]
        public bool IsKWPositive { get; set; }
        [DataMember]
        public bool IsKWNegative { get; set; }
        [DataMember]
        public int LoadNumber { get; set; }
    }

    [DataContract]
    public class CSectionContentLoadCurvesI35DC : CSectionContentLoadCurves, Setup.ICfgSectionContentLoadCurve
    {
        public CSectionContentLoadCurvesI35DC()
        {
            // Starts with an empty list rather than null, so loads can be added at once.
            LoadCurves = new List<CLoadCurveDC>();
        }


        [DataMember]
        public SpecificSettingsTI SpecificSettings { get; set; }
        [DataMember]
        public IList<CLoadCurveDC> LoadCurves { get; set; }
    }
}
