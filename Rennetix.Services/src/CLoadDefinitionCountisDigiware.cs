/*
 * Extends the B30 load definition with a switching kind. On construction it rebuilds the load
 * types for whatever value its networkType field holds, which is the enum default because nothing
 * assigns it.
 */
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CLoadDefinitionCountisDigiware : CLoadDefinitionB30
    {
        NetworkB30Type networkType;

        public CLoadDefinitionCountisDigiware()
            : base()
        {
            ValidationManager validationManager = new ValidationManager();

            UpdateLoadTypeForNetwork(networkType);
        }

        [DataMember]
        public SwitchingKind SwitchingKind { get; set; }
    }
}
