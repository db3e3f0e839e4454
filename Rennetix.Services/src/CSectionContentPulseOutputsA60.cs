/*
 * A60 pulse outputs section type; everything, including the output list, comes from the base.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentPulseOutputsA60 : CSectionContentPulseOutputs
    {
        public CSectionContentPulseOutputsA60()
        {
        }
    }
}
