/*
 * Holds a BACnet slave section: an activation setting of type DHCP, a main instance id and a
 * virtual network id, all serialized. InitializeValidation adds range checks for the two ids after
 * the base rules. The IGeneric members return empty text.
 */
using Rennetix.Services.Setup;
using Ixvetia.Validation;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentSlaveBacnet : CCfgSectionContentBase, ICfgSectionContentSlaveBacnet
    {
        #region <Constructors>

        public CSectionContentSlaveBacnet() : base()
        {

        } 
        #endregion

        #region <DataMembers>

        [DataMember]
        public DHCP Activation
        {
            get;
            set;
        }

        [DataMember]
        public int MainInstanceId
        {
            get;
            set;
        }

        [DataMember]
        public int VirtualNetworkId
        {
            get;
            set;
        }

        #endregion

        #region <Methods>

        public override string Value
        {
            get { return string.Empty; }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            return string.Empty;
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();

            // VirtualNetworkId must lie in 0 through 65534 and MainInstanceId in 0 through
            // 4194056, so negative values fail both. Activation gets no rule, and each pair of
            // bounds is passed as strings with its message key.
            ValidationManager.SetRuleFor<int>(() => VirtualNetworkId, new RangeValidator<int>(0, 65534), "VirtualNetworkIdValidation", new List<string>() { 0.ToString(), 65534.ToString() });
            ValidationManager.SetRuleFor<int>(() => MainInstanceId, new RangeValidator<int>(0, 4194056), "MainInstanceIdValidation", new List<string>() { 0.ToString(), 4194056.ToString() });
        }

        #endregion
    }
}
