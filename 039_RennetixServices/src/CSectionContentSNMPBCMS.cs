using System;
using System.Globalization;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Rennetix.Services.Setup;
using Ixvetia.Common.Misc.Extensions;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    /// <summary>
    /// Data contract for the network addresses and SNMP trap settings; the serialized names follow
    /// the property names.
    /// </summary>
    [DataContract]
    public class CSectionContentSNMPBCMS : CCfgSectionContentBase, ICfgSectionContentSNMP
    {
        #region [Constructeurs]

        /// <summary>
        /// Leaves every string null and every flag false until the values are set or deserialized.
        /// </summary>
        public CSectionContentSNMPBCMS()
        {
        }

        #endregion

        #region [Propriétés publiques]

        /// <summary>
        /// Adresse IP
        /// </summary>
        [DataMember]
        public String IPAddress { get; set; }
        /// <summary>
        /// Masque de sous-réseau
        /// </summary>
        [DataMember]
        public String SubnetMask { get; set; }
        /// <summary>
        /// Passerelle par défault
        /// </summary>
        [DataMember]
        public String DefaultGateWay { get; set; }
        /// <summary>
        /// Serveur DNS
        /// </summary>
        [DataMember]
        public String DNSServer { get; set; }
        /// <summary>
        /// Destination des traps SNMP
        /// </summary>
        [DataMember]
        public String TrapDestination { get; set; }
        /// <summary>
        /// Activation des traps SNMP pour la PB1
        /// </summary>
        [DataMember]
        public Boolean TrapEnablePB1 { get; set; }
        /// <summary>
        /// Activation des traps SNMP pour la PB2
        /// </summary>
        [DataMember]
        public Boolean TrapEnablePB2 { get; set; }
        /// <summary>
        /// Permet de savoir si le bloc SNMP est disponible ou non
        /// </summary>
        [DataMember]
        public Boolean IsSNMPAvailable { get; set; }
        
        #endregion
        #region [Methodes]
        /// <summary>
        /// Méthode toString de la classe
        /// </summary>
        public override string Value
        {
            get
            {
                // The section has no single displayable value, so Value is always empty.
                return String.Empty.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override String ToFormattedString(String format, System.IFormatProvider provider)
        {
            // Both arguments are ignored; the result is always the empty Value.
            return this.Value;
        }

        public override string DefaultUnit
        {
            get
            {
                return String.Empty;
            }
        }
        /// <summary>
        /// Base rules are set first; each of the five address fields gets only the IP address rule,
        /// with no length or range check.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();

            ValidationManager.SetRuleFor(() => IPAddress, new IPValidator());
            // The subnet mask is checked with the same IP format rule as the addresses.
            ValidationManager.SetRuleFor(() => SubnetMask, new IPValidator());
            ValidationManager.SetRuleFor(() => DefaultGateWay, new IPValidator());
            ValidationManager.SetRuleFor(() => DNSServer, new IPValidator());
            ValidationManager.SetRuleFor(() => TrapDestination, new IPValidator());
        }
        #endregion
    }
}
