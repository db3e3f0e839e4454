/*
 * Holds the network configuration of the I35DC product, where DC is the only network type offered.
 * The constructor fills two option lists: a single network type and four voltage adaptor choices.
 * Each entry pairs an enum member's integer value with a string id made from a prefix and the
 * member name. The selected network type, nominal voltage and adaptor are stored alongside.
 * InitializeValidation adds a nominal voltage range on top of the base rules. Value and
 * ToFormattedString give an empty string, and the default unit is empty.
 */
namespace Rennetix.Services
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Rennetix.Services.Setup;

    /// <summary>
    ///   Define parameters for the product I35DC
    /// </summary>
    [DataContract]
    public class CSectionContentNetworkI35DC : CCfgSectionContentBase, ICfgSectionContentNetwork
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CSectionContentNetworkI35DC"/> class.
        /// </summary>
        public CSectionContentNetworkI35DC()
            : base()
        {
            // Both lists are filled after the base constructor; each call replaces whatever its
            // property held.
            this.AssignAvailableNetworks();
            this.AssignAvailableVoltageAdaptor();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets network
        /// </summary>
        [DataMember]
        public NetworkB30Type NetworkDCType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the nominal voltage
        /// </summary>
        [DataMember]
        public int NominalVoltage
        {
            get;
            set;
        }

        [DataMember]
        public VoltageAdaptorDC VoltageAdaptor
        {
            get;
            set;
        }

        [DataMember]
        public IList<EnumValue> AvailableNetworks
        {
            get;
            set;
        }

        [DataMember]
        public IList<EnumValue> AvailableVoltageAdaptor
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the NetworkConfigurationSectionContent value as a string.
        /// </summary>
        public override string Value
        {
            get
            {
                string returnedValue = string.Empty;
                // ToString with a provider returns the empty string unchanged, so Value is always
                // empty.
                return returnedValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            return this.Value;
        }

        /// <summary>
        /// Retrun the default unit
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        #endregion

        #region Method

        public void AssignAvailableNetworks()
        {
            // The list has a single entry, NetworkB30Type.DC, with the id NetworkB30Type_DC.
            this.AvailableNetworks = new List<EnumValue>();
            this.AvailableNetworks.Add(new EnumValue { Value = Convert.ToInt32(NetworkB30Type.DC), EnumStringId = NWType + NetworkB30Type.DC.ToString() });
        }

        public void AssignAvailableVoltageAdaptor()
        {
            // Four adaptor options in this order: None, ExtAdp500, ExtAdp1000 and ExtAdp1500. The
            // ids follow the form NetworkVoltageAdaptorDC_ExtAdp500.
            this.AvailableVoltageAdaptor = new List<EnumValue>();
            this.AvailableVoltageAdaptor.Add(new EnumValue { Value = Convert.ToInt32(VoltageAdaptorDC.None), EnumStringId = NWVoltageAdaptor + VoltageAdaptorDC.None.ToString() });
            this.AvailableVoltageAdaptor.Add(new EnumValue { Value = Convert.ToInt32(VoltageAdaptorDC.ExtAdp500), EnumStringId = NWVoltageAdaptor + VoltageAdaptorDC.ExtAdp500.ToString() });
            this.AvailableVoltageAdaptor.Add(new EnumValue { Value = Convert.ToInt32(VoltageAdaptorDC.ExtAdp1000), EnumStringId = NWVoltageAdaptor + VoltageAdaptorDC.ExtAdp1000.ToString() });
            this.AvailableVoltageAdaptor.Add(new EnumValue { Value = Convert.ToInt32(VoltageAdaptorDC.ExtAdp1500), EnumStringId = NWVoltageAdaptor + VoltageAdaptorDC.ExtAdp1500.ToString() });
        }

        public override void InitializeValidation()
        {
            // The base rules come first; the voltage range below is then added to the same
            // manager.
            base.InitializeValidation();
            // NominalVoltage must lie in -100000 to 100000. The lower bound text is built as "-"
            // plus "100000", giving "-100000", which matches the validator's bound.
            this.ValidationManager.SetRuleFor(() => this.NominalVoltage, new Ixvetia.Validation.RangeValidator<int>(-100000, 100000), "DirisDeviceNominalVoltageRangeValidation", new List<string> { "-" + 100000.ToString(), 100000.ToString() });
        }

        #endregion

        /// <summary>
        /// Protected, so derived classes can build network type ids with the same prefix.
        /// </summary>
        protected const string NWType = "NetworkB30Type_";

        /// <summary>
        /// Prefix for adaptor ids, e.g. NetworkVoltageAdaptorDC_None.
        /// </summary>
        protected const string NWVoltageAdaptor = "NetworkVoltageAdaptorDC_";
    }
}
