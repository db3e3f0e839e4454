/*
 * Holds one tariff's settings as a serializable child of a configuration section: a name and an
 * enabled flag, plus a validation rule on the name's length.
 */
namespace Rennetix.Services
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Ixvetia.Validation;

    [DataContract]
    public class CCfgTariff : CCfgSectionContentChildBase
    {
        public CCfgTariff()
        {
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [DataMember]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the IsEnabled.
        /// </summary>
        /// <value>The IsEnabled.</value>
        [DataMember]
        public bool IsEnabled
        {
            get;
            set;
        }

        public override void InitializeValidation()
        {
            // A new ValidationManager is created on each call, so calling this again drops any
            // rules set before.
            this.ValidationManager = new ValidationManager();
            // The name must be 1 to 32 characters long; the same two bounds go along as strings
            // next to the message key.
            this.ValidationManager.SetRuleFor(() => this.Name, new LengthOfStringValidator(1, 32), "DirisTariffNameErrorMessage", new List<string> { 1.ToString(), 32.ToString() });
        }
    }
}
