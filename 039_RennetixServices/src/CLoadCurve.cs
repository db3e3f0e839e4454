/*
 * Plain serializable record for one load curve: its name and number, whether it is used, and which
 * power quantities (kW and kVar by sign, and kVA) are selected for it.
 */
using System;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CLoadCurve
    {
        [DataMember]
        public String LoadName { get; set; }

        [DataMember]
        public Boolean IsLoadUsed { get; set; }

        [DataMember]
        public Boolean IsKWPositive { get; set; }

        [DataMember]
        public Boolean IsKWNegative { get; set; }

        [DataMember]
        public Boolean IsKVarPositive { get; set; }

        [DataMember]
        public Boolean IsKVarNegative { get; set; }

        [DataMember]
        public Boolean IsKVA{ get; set; }

        [DataMember]
        public Int32 LoadNumber { get; set; }
    }
}
