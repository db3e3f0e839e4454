using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CInrushAlarmSpecificData : CSpecificDataLogBase
    {
        /// <summary>
        /// The delays are halved, so a startupDelay of 8 stores 4; load is kept as given.
        /// </summary>
        public CInrushAlarmSpecificData(LoadNumber load, double startupDelay, double dropoutDelay)
        {
            Load = load;
            StartupDelay = startupDelay / 2;
            DropoutDelay = dropoutDelay / 2;
        }

        [DataMember]
        public LoadNumber Load { get; set; }

        [DataMember]
        public double StartupDelay { get; set; }

        [DataMember]
        public double DropoutDelay { get; set; }
    }
}
