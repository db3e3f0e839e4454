/*
 * History parameter type derived from CHistoryParam that adds a serialized InputNumber.
 */
namespace Rennetix.Services
{
    [System.Runtime.Serialization.DataContractAttribute]
    public class CInputMeterValuesHistoryParam : CHistoryParam
    {
        [System.Runtime.Serialization.DataMemberAttribute]
        public int InputNumber
        {
            get;
            set;
        }

    }
}
