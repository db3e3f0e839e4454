using Ixvetia.Framework.Extension;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// 10min/1h/6h RECORDING
    /// 15, 30min, 60min, 6h recordings(I35 )
    /// The available intervals are centrally set with the same values for all the measurements 
    /// being recorded and are displayed using a bar chart. 
    /// Each bar (rectangle) corresponds to one interval. 
    /// Available intervals are 15’, 30’, 60’, 6h.
    /// </summary>
    [DataContract]
    public class CSectionContentValuesRecordingI35 : CSectionContentValuesRecording
    {


        /// <summary>
        /// Sets nothing of its own; all defaults come from the base recording section.
        /// </summary>
        public CSectionContentValuesRecordingI35()
        {

        }

        /// <summary>
        /// 10/1h/6h min/max specific settings
        /// </summary>
        [DataMember]
        public SpecificSettingsTI SpecificSettings { get; set; }

    }


}
