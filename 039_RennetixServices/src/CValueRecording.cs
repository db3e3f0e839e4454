/*
 * Serializable record of one load's recording setup: name, number, whether it is used, and its
 * measurement values and option module services, held as strings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CValueRecording
    {
        public CValueRecording()
        {
            // Only MeasurementValues is created here; OptionModuleServices stays null until
            // assigned.
            MeasurementValues = new List<String>();
        }
        #region ILoadCurve

        [DataMember]
        public String LoadName { get; set; }

        [DataMember]
        public Boolean IsLoadUsed { get; set; }

        #endregion

        #region IValueRecording

        [DataMember]
        public Int32 LoadNumber { get; set; }

        [DataMember]
        public IList<String> MeasurementValues { get; set; }

        [DataMember]
        public IList<String> OptionModuleServices { get; set; }

        #endregion
    }
}
