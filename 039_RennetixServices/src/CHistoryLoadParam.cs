using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// DataContract Implementation of container for load History parameters.
    /// </summary>
    [DataContract]
    public class CHistoryLoadParam : CHistoryParam
    {
        /// <summary>
        /// Selects which load the history query targets.
        /// </summary>
        protected int loadNumber;
        /// <summary>
        /// LoadNumber accessor.
        /// </summary>
        [DataMember]
        public int LoadNumber
        {
            get
            {
                return loadNumber;
            }
            set
            {
                loadNumber = value;
            }
        }
    }
}
