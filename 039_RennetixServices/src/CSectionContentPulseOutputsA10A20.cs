/*
 * Declares eight subclasses of CSectionContentPulseOutputs that add no members, so each holds the
 * same list of pulse outputs and reports the same empty value. Each is a separate data contract
 * type, which lets a section of a given kind be serialized and told apart by its type.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentPulseOutputsA10 : CSectionContentPulseOutputs
    {
        /// <summary>
        /// The body is empty, but the base constructor has already created the empty list.
        /// </summary>
        public CSectionContentPulseOutputsA10()
        {
        }
    }

    [DataContract]
    public class CSectionContentPulseOutputsA17 : CSectionContentPulseOutputs
    {
        public CSectionContentPulseOutputsA17()
        {
        }
    }

    [DataContract]
    public class CSectionContentPulseOutputsA20v2 : CSectionContentPulseOutputs
    {
        public CSectionContentPulseOutputsA20v2()
        {
        }
    }

    [DataContract]
    public class CSectionContentPulseOutputsA20v3 : CSectionContentPulseOutputs
    {
        public CSectionContentPulseOutputsA20v3()
        {
        }
    }

    [DataContract]
    public class CSectionContentPulseOutputsA40v2 : CSectionContentPulseOutputs
    {
        public CSectionContentPulseOutputsA40v2()
        {
        }
    }

    [DataContract]
    public class CSectionContentPulseOutputsA40v3 : CSectionContentPulseOutputs
    {
        public CSectionContentPulseOutputsA40v3()
        {
        }
    }

    [DataContract]
    public class CSectionContentPulseOutputsA60 : CSectionContentPulseOutputs
    {
        public CSectionContentPulseOutputsA60()
        {
        }
    }

    [DataContract]
    public class CSectionContentPulseOutputsE53 : CSectionContentPulseOutputs
    {
        public CSectionContentPulseOutputsE53()
        {
        }
    }
}
