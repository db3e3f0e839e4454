namespace Rennetix.Services
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Rennetix.Services.Setup;
    using Ixvetia.Validation;
    using System;

    /// <summary>
    /// Content section of common process
    /// </summary>
    [DataContract]
    public class CSectionContentSNTPServerD70 : CSectionContentSNTPServerG50
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CSectionContentSNTPServerD70"/> class.
        /// </summary>
        public CSectionContentSNTPServerD70()
        {
        }

        #region properties

        /// <summary>
        /// Gets or sets main server name setting
        /// </summary>
        /// <value>
        /// Main server name
        /// </value>
        [DataMember]
        public string SNTPServerName { get; set; }

        #endregion properties

        #region methods

        /// <summary>
        /// Initializes the validation.
        /// </summary>
        public override void InitializeValidation()
        {
            // Base rules come first; the name rule added after them is set only for this section
            // type.
            base.InitializeValidation();
            // The name must have at least 1 character, so unlike the mail server name an empty
            // name fails validation.
            ValidationManager.SetRuleFor<String>(() => SNTPServerName, new LengthOfStringValidator(1, 50), "ServerNameValidation", new List<string> { "1", "50" });
        }

        #endregion
    }
}
