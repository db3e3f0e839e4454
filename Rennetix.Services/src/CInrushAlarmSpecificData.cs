/*
 * Carries an inrush alarm's load and its startup and dropout delays as a data contract. The only
 * constructor copies the three arguments unchanged, and each member serializes under its property
 * name.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CInrushAlarmSpecificData : CSpecificDataLogBase
    {
        /// <summary>
        /// The delays and load are kept as given.
        /// </summary>
        public CInrushAlarmSpecificData(LoadNumber load, double startupDelay, double dropoutDelay)
        {
            Load = load;
            StartupDelay = startupDelay;
            DropoutDelay = dropoutDelay;
        }

        [DataMember]
        public LoadNumber Load { get; set; }

        [DataMember]
        public double StartupDelay { get; set; }

        [DataMember]
        public double DropoutDelay { get; set; }
    }
}
