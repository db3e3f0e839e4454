/*
 * Stores a product's name, identification, type, description and version number as data-contract
 * strings for one configuration section. Only Name and Description get validation rules, each
 * limiting the string length to 1 to 32 characters, and these are added after the base class
 * rules. Value and ToFormattedString return an empty string.
 */
namespace Rennetix.Services
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.Serialization;
    using Setup;
    using Ixvetia.Validation;

    [DataContract]
    public class CSectionContentProductIdentB30 : CCfgSectionContentBase, ICfgSectionContentProductIdent
    {
        public CSectionContentProductIdentB30()
        {
        }
        
        [DataMember]
        public string Name { get; set; }
        
        [DataMember]
        public string Identification { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string Description { get; set; }


        [DataMember]
        public string VersionNumber { get; set; }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
            // The bounds 1 and 32 are passed as strings next to each message key. Identification,
            // Type and VersionNumber have no rule here, so this class places no length limit on
            // them.
            this.ValidationManager.SetRuleFor(() => this.Name, new LengthOfStringValidator(1, 32), "ProductNameErrorMessage", new List<string> { 1.ToString(), 32.ToString() });
            this.ValidationManager.SetRuleFor(() => this.Description, new LengthOfStringValidator(1, 32), "ProductDescriptionErrorMessage", new List<string> { 1.ToString(), 32.ToString() });
        }

        /// <summary>
        /// Always returns an empty string, and ToFormattedString passes that same value through.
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
