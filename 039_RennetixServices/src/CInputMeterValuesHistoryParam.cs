using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// DataContract Implementation of container for InputMeterValuesHistory parameters.
    /// </summary>
    [DataContract]
    public class CInputMeterValuesHistoryParam: CHistoryParam 
    {
        /// <summary>
        /// InputNumber accessor.
        /// </summary>
        [DataMember]
        public int InputNumber
        {
            // Selects which input's meter values the history query returns.
            get; 
            set;
        }
    }
}
