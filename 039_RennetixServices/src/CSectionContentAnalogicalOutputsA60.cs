/*
 * A serializable variant of the analog outputs section that adds no members and no behaviour to
 * its base.
 */
namespace Rennetix.Services
{
    [System.Runtime.Serialization.DataContractAttribute]
    public class CSectionContentAnalogicalOutputsA60 : CSectionContentAnalogicalOutputs
    {
        public CSectionContentAnalogicalOutputsA60()
        {
        }
    }
}
