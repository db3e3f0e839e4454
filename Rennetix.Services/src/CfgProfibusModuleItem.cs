/*
 * Describes one Profibus module entry as a serializable child of a section: an item number plus
 * address and size values. InitializeValidation limits the address and size values by range after
 * the base rules.
 */
using Rennetix.Services.Setup;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CfgProfibusModuleItem : CCfgSectionContentChildBase
    {
        #region <Constructor>

        public CfgProfibusModuleItem() : base()
        {
        } 

        #endregion <Constructor>

        #region <DataMembers>

        [DataMember]
        public int ItemNumber
        {
            get;
            set;
        }

        [DataMember]
        public int AddressVar
        {
            get;
            set;
        }

        [DataMember]
        public int SizeVar
        {
            get;
            set;
        }

        #endregion <DataMembers>

        #region <Methods>

        public override void InitializeValidation()
        {
            base.InitializeValidation();

            // AddressVar must be 0 through 65534 and SizeVar 0 through 4, so a size of 5 fails.
            // ItemNumber gets no rule.
            ValidationManager.SetRuleFor<int>(() => AddressVar, new Ixvetia.Validation.RangeValidator<int>(0, 65534), "AddressVarValidation", new System.Collections.Generic.List<string>() { 0.ToString(), 65534.ToString() });
            ValidationManager.SetRuleFor<int>(() => SizeVar, new Ixvetia.Validation.RangeValidator<int>(0, 4), "SizeVarValidation", new System.Collections.Generic.List<string>() { 0.ToString(), 4.ToString() });
        }

        #endregion <Methods>
    }
} 
