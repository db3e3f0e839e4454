namespace Rennetix.Services
{
    using Rennetix.Services.Setup;
    using Ixvetia.Validation;
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Content section of SNMP configuration
    /// </summary>
    [DataContract]
    public class CSectionContentSlaveSNMP : CCfgSectionContentBase, ICfgSectionContentSlaveSNMP
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CSectionContentSlaveSNMP"/> class.
        /// </summary>
        /// <exception cref="ValidatorException">Generic validator exception</exception>
        public CSectionContentSlaveSNMP()
        {
        }

        /// <summary>
        /// Gets or sets activation mode for SNMP
        /// </summary>
        [DataMember]
        public SNMPActivation Activation { get; set; }
        
        /// <summary>
        /// Gets or sets community read code for V1
        /// </summary>
        [DataMember]
        public string CommunityReadV1 { get; set; }
        
        /// <summary>
        /// Gets or sets community write code for v1
        /// </summary>
        [DataMember]
        public string CommunityWriteV1 { get; set; }
        
        /// <summary>
        /// Gets or sets community trap code for V1
        /// </summary>
        [DataMember]
        public string CommunityTrapV1 { get; set; }

        /// <summary>
        /// Gets or sets community read code for V2
        /// </summary>
        [DataMember]
        public string CommunityReadV2 { get; set; }
       
        /// <summary>
        /// Gets or sets community write code for V2
        /// </summary>
        [DataMember]
        public string CommunityWriteV2 { get; set; }
       
        /// <summary>
        /// Gets or sets authentification protocol for V3
        /// </summary>
        [DataMember]
        public SNMPAuthenticationProtocol AuthenticationProtocol { get; set; }
        
        /// <summary>
        /// Gets or sets privacy protocol for V3
        /// </summary>
        [DataMember]
        public SNMPPrivacyProtocol PrivacyProtocol { get; set; }
        
        /// <summary>
        /// Gets or sets read user for V3
        /// </summary>
        [DataMember]
        public string ReadUser { get; set; }
        
        /// <summary>
        /// Gets or sets read password for V3
        /// </summary>
        [DataMember]
        public string ReadPassword { get; set; }
        
        /// <summary>
        /// Gets or sets write user for V3
        /// </summary>
        [DataMember]
        public string WriteUser { get; set; }
        
        /// <summary>
        /// Gets or sets write password for V3
        /// </summary>
        [DataMember]
        public string WritePassword { get; set; }
        
        /// <summary>
        /// Gets or sets trap configuration (V1, V2, V3)
        /// </summary>
        [DataMember]
        public SNMPTrapConfiguration TrapConfiguration { get; set; }
        
        /// <summary>
        /// Gets or sets trap host 1 IP address
        /// </summary>
        [DataMember]
        public string TrapHost1IP { get; set; }
        
        /// <summary>
        /// Gets or sets trap host 1 port
        /// </summary>
        [DataMember]
        public int TrapHost1Port { get; set; }
        
        /// <summary>
        /// Gets or sets trap host 2 IP address
        /// </summary>
        [DataMember]
        public string TrapHost2IP { get; set; }
        
        /// <summary>
        /// Gets or sets trap host 2 port
        /// </summary>
        [DataMember]
        public int TrapHost2Port { get; set; }
       
        /// <summary>
        /// Gets or sets trap frequency 
        /// </summary>
        [DataMember]
        public int TrapReportFrequency { get; set; }

        /// <summary>
        /// Gets a value. Not implemented.
        /// </summary>
        public override string Value
        {
            // This section produces no single display value, so it returns an empty string.
            get { return String.Empty; }
        }

        /// <summary>
        /// Gets the default unit. Not implemented.
        /// </summary>
        public override string DefaultUnit
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Returns the formatted string. Not implemented.
        /// </summary>
        /// <param name="format">The format of the output.</param>
        /// <param name="provider">An object that controls formatting.</param>
        /// <returns>
        /// The formatted item.
        /// </returns>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Formatting ignores format and provider and always returns an empty string.
            return String.Empty;
        }

        /// <summary>
        /// Initializes the validation.
        /// </summary>
        public override void InitializeValidation()
        {
            // Base rules are registered first so the rules below are added on top of them rather
            // than replaced by a later base call.
            base.InitializeValidation();
            // Each community string may be empty or up to 16 characters; an empty string passes
            // the length rule.
            ValidationManager.SetRuleFor<String>(() => CommunityReadV1, new LengthOfStringValidator(0, 16), "CommunityReadRangeValidation", new List<string> { "0", "16" });
            // This rule and the ones after it reuse the message key of the read rule, so a
            // violation reports that same message for every field.
            ValidationManager.SetRuleFor<String>(() => CommunityWriteV1, new LengthOfStringValidator(0, 16), "CommunityReadRangeValidation", new List<string> { "0", "16" });
            ValidationManager.SetRuleFor<String>(() => CommunityReadV2, new LengthOfStringValidator(0, 16), "CommunityReadRangeValidation", new List<string> { "0", "16" });
            ValidationManager.SetRuleFor<String>(() => CommunityWriteV2, new LengthOfStringValidator(0, 16), "CommunityReadRangeValidation", new List<string> { "0", "16" });
            // The list passed last holds the bounds inserted into the message text, and it has to
            // be kept in step with the validator's own bounds.
            ValidationManager.SetRuleFor<String>(() => CommunityTrapV1, new LengthOfStringValidator(0, 16), "CommunityReadRangeValidation", new List<string> { "0", "16" });

            // User names share the 0 to 16 length limit of the community strings, so an empty user
            // name passes.
            ValidationManager.SetRuleFor<String>(() => ReadUser, new LengthOfStringValidator(0, 16), "CommunityReadRangeValidation", new List<string> { "0", "16" });
            ValidationManager.SetRuleFor<String>(() => WriteUser, new LengthOfStringValidator(0, 16), "CommunityReadRangeValidation", new List<string> { "0", "16" });
            // Passwords must be 8 to 16 characters long, so unlike the user names an empty
            // password fails.
            ValidationManager.SetRuleFor<String>(() => ReadPassword, new LengthOfStringValidator(8, 16), "CommunityReadRangeValidation", new List<string> { "8", "16" });
            ValidationManager.SetRuleFor<String>(() => WritePassword, new LengthOfStringValidator(8, 16), "CommunityReadRangeValidation", new List<string> { "8", "16" });

            // The IP rule takes no message arguments, so the list passed is empty.
            ValidationManager.SetRuleFor<String>(() => TrapHost1IP, new IPValidator(), "ValidationFieldIPAddress", new List<string> { });
            ValidationManager.SetRuleFor<String>(() => TrapHost2IP, new IPValidator(), "ValidationFieldIPAddress", new List<string> { });
            // Ports are accepted from 0 to 65534 inclusive, so 65535 is rejected.
            ValidationManager.SetRuleFor<Int32>(() => TrapHost1Port, new RangeValidator<Int32>(0, 65534), "SNMPTrapPortValidation", new List<string> { "0", "65534" });
            ValidationManager.SetRuleFor<Int32>(() => TrapHost2Port, new RangeValidator<Int32>(0, 65534), "SNMPTrapPortValidation", new List<string> { "0", "65534" });
            // The frequency may be at most 86400, the number of seconds in one day if the value is
            // taken as seconds; 0 is accepted.
            ValidationManager.SetRuleFor<Int32>(() => TrapReportFrequency, new RangeValidator<Int32>(0, 86400), "SNMPTrapFrequencyValidation", new List<string> { "0", "86400" });
        }
    }
}
