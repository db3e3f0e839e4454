/*
 * Keeps the radio settings of one configuration section: the selected channel, a subnetwork
 * number, a mode and a list of free-scan results. InitializeValidation adds range rules for the
 * channel and the subnetwork after the base rules, while Mode and the scan results get no rule
 * here.
 */
namespace Rennetix.Services
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.Serialization;
    using Setup;
    using Ixvetia.Validation;


    [DataContract]
    public class CSectionContentRFG50 : CCfgSectionContentBase, ICfgSectionContentRF
    {
        public CSectionContentRFG50()
        {
            // Starts as an empty list, so a new instance can be read or appended to without a null
            // check.
            this.FreeScanResult = new List<CRFScanFreeResult>();
        }

        [DataMember]
        public int ChannelSelected { get; set; }

        [DataMember]
        public int SubNetwork { get; set; }

        [DataMember]
        public RFMode Mode { get; set; }

        [DataMember]
        public List<CRFScanFreeResult> FreeScanResult { get; set; }

        public override void InitializeValidation()
        {
            base.InitializeValidation();

            // ChannelSelected must lie in 1 to 999, so 0 fails, and SubNetwork must lie in 0 to
            // 255, so 256 fails.
            this.ValidationManager.SetRuleFor(() => this.ChannelSelected, new RangeValidator<int>(1, 999), "ChannelSelectedErrorMessage", new List<string> { 1.ToString(), 999.ToString() });
            this.ValidationManager.SetRuleFor(() => this.SubNetwork, new RangeValidator<int>(0, 255), "SubNetworkErrorMessage", new List<string> { 0.ToString(), 255.ToString() });
        }

        /// <summary>
        /// Always an empty string, and ToFormattedString returns that value whatever format or
        /// provider it receives.
        /// </summary>
        public override string Value
        {
            get
            {
                var val = string.Empty;
                return val.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            return this.Value;
        }
    }
}
