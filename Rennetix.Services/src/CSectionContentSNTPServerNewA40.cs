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
    public class CSectionContentSNTPServerNewA40 : CSectionContentSNTPServerG50
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CSectionContentSNTPServerNewA40"/> class.
        /// </summary>
        public CSectionContentSNTPServerNewA40()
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
            // Base rules come first; this section adds the same 1 to 50 rule as the other
            // server-name section, in its own code.
            base.InitializeValidation();
            // At least 1 character is required, so the empty default a new instance has fails
            // until a name is set.
            ValidationManager.SetRuleFor<String>(() => SNTPServerName, new LengthOfStringValidator(1, 50), "ServerNameValidation", new List<string> { "1", "50" });
        }

        #endregion
    }
}
