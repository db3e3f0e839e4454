/*
 * Holds the product identification fields for a configuration section: name, identification, type,
 * description and version number, all plain strings that are serialized as data members.
 * InitializeValidation adds length checks for the name and description on top of the rules set by
 * the base class. The value, unit and formatted-string members all return an empty string, so this
 * section has no single display value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using Ixvetia.Common.Misc.Extensions;
using Ixvetia.Validation;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    /// <summary>
    /// Concrete Class, product identification Section Config Content definition for product B30
    /// </summary>
    [DataContract]
    public class CSectionContentProductIdentB30 : CCfgSectionContentBase, ICfgSectionContentProductIdent
    {

        #region ICfgSectionContentProductIdent Members

        [DataMember]
        public string Name
        {
            get;
            set;
        }

        [DataMember]
        public string Identification
        {
            get;
            set;
        }

        [DataMember]
        public string Type
        {
            get;
            set;
        }

        [DataMember]
        public string Description
        {
            get;
            set;
        }

        [DataMember]
        public string VersionNumber
        {
            get;
            set;
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Initializes the validation.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();
            // The base rules are registered first, and this section's rules are added after them.
            // Name and Description must each be 1 to 32 characters long, and the bounds are also
            // passed as message arguments. Identification, Type and VersionNumber get no rule
            // here.
            ValidationManager.SetRuleFor(() => Name, new LengthOfStringValidator(1, 32), "ProductNameErrorMessage", new List<string> { 1.ToString(), 32.ToString() });
            ValidationManager.SetRuleFor(() => Description, new LengthOfStringValidator(1, 32), "ProductDescriptionErrorMessage", new List<string> { 1.ToString(), 32.ToString() });
        }

        #endregion

        #region IValue Members

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public override string Value
        {
            get
            {
                string value = string.Empty;
                // The value is always an empty string, so the culture argument has no effect on
                // the result.
                return value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets the default unit.
        /// </summary>
        /// <value>The default unit.</value>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// To the formatted string.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="provider">The provider.</param>
        /// <returns></returns>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // The format and provider are ignored, so this always returns the empty string from
            // Value.
            return this.Value;
        }

        #endregion
    }
}
