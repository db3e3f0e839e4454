/*
 * Adds a serializable DNS server address to the G50 Ethernet section and checks its format with an
 * IP validator after the base rules are set.
 */
using Rennetix.Services.Setup;
using Ixvetia.Validation;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentEthernetD70 : CSectionContentEthernetG50
    {
        #region <Constructor>

        public CSectionContentEthernetD70()
            : base()
        {
        }

        #endregion

        [DataMember]
        public string DNSIPAddress
        {
            get;
            set;
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();

            // The empty list means no values are passed along with the message key.
            ValidationManager.SetRuleFor<string>(() => DNSIPAddress, new IPValidator(), "ValidationFieldIPAddress", new List<string>());
        }
    }
}
