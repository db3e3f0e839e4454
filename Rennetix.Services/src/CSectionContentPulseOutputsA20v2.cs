/*
 * A20v2 pulse outputs section type; everything, including the output list, comes from the base.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentPulseOutputsA20v2 : CSectionContentPulseOutputs
    {
        public CSectionContentPulseOutputsA20v2()
        {
        }
    }
}
