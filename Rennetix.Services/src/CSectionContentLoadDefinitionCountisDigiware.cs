namespace Rennetix.Services
{
    using Ixvetia.Validation;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq.Expressions;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents the load definition class for countis_alone, countis_add_on and digiware
    /// </summary>
    [DataContract]
    public class CSectionContentLoadDefinitionCountisDigiware : CCfgSectionContentBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CSectionContentLoadDefinitionCountisDigiware" /> class.
        /// </summary>
        public CSectionContentLoadDefinitionCountisDigiware()
        {
            // Both lists start empty, not null, so code that walks them works on a new instance.
            LoadValues = new List<CLoadDefinitionCountisDigiware>();
            CTValues = new List<CCTDefinition>();
        }

        #region methods

        /// <summary>
        /// Initializes the validation.
        /// </summary>
        public override void InitializeValidation()
        {
            // No rules are added for the load or CT lists; only the base rules apply.
            base.InitializeValidation();
        }
        #endregion

        #region properties

        /// <summary>
        /// List of Load values
        /// </summary>
        [DataMember]
        public List<CLoadDefinitionCountisDigiware> LoadValues { get; set; }

        /// <summary>
        /// List of CT values
        /// </summary>
        [DataMember]
        public List<CCTDefinition> CTValues { get; set; }

        /// <summary>
        /// True whereas computed values will be applied.
        /// </summary>
        [DataMember]
        public bool IsApplyComputed { get; set; }
        #endregion properties

        #region ICFGSectionContent implementations

        /// <summary>
        /// Gets value in displayable format.
        /// </summary>
        public override string Value
        {
            get
            {
                string strValue = string.Empty;
                // The value is always empty, since the contents are held in the two lists.
                return strValue.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets default unit where the value is stored.
        /// </summary>
        public override string DefaultUnit
        {
            // No unit applies to this section.
            get { return string.Empty; }
        }

        /// <summary>
        /// Return the formatted string.
        /// </summary>
        /// <param name="format">The format of the output.</param>
        /// <param name="provider">An object that controls formatting.</param>
        /// <returns>The formatted item.</returns>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // The format and provider are ignored, and the empty Value is returned.
            return Value;
        }

        #endregion
    }
}
