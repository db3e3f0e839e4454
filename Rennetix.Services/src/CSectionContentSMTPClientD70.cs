namespace Rennetix.Services
{
    using System;
    using System.Runtime.Serialization;
    using Ixvetia.Validation;
    using System.Collections.Generic;
    using Setup;

    /// <summary>
    /// Content section of common SMTP
    /// </summary>
    [DataContract]
    public class CSectionContentSMTPClientD70 : CSectionContentSMTPClientG50
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CSectionContentSMTPClientD70"/> class.
        /// </summary>
        /// <exception cref="ValidatorException">Generic validator exception</exception>
        public CSectionContentSMTPClientD70() : base()
        {
            // Starts empty, not null, so the length rule (0 to 30) passes on a new instance.
            SMTPServerName = string.Empty;
        }

        /// <summary>
        /// Gets or sets Server name
        /// </summary>
        [DataMember]
        public string SMTPServerName { get; set; }

        /// <summary>
        /// Initializes the validation.
        /// </summary>
        public override void InitializeValidation()
        {
            // The base rules run first, then the server name gets a 0 to 30 length rule under its
            // own message key.
            base.InitializeValidation();
            ValidationManager.SetRuleFor<String>(() => SMTPServerName, new LengthOfStringValidator(0, 30), "SMTPServerNameLengthErrorMessage", new List<string> { "0", "30" });
        }
    }
}
