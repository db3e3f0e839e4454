/*
 * Serializable configuration section content for one RCM input, carrying its input type and state
 * as plain data members. InitializeValidation adds no rules beyond those of the base class. Value
 * is always the empty string, and ToFormattedString returns it whatever the format or provider, so
 * the section has no text form and no unit.
 */
using System;
using System.Globalization;
using Ixvetia.Validation;
using System.Linq.Expressions;
using Rennetix.Services.Setup;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentRCMInputA80 : CCfgSectionContentBase, ICfgSectionContentRCMInput
	{
        #region Constructor

        public CSectionContentRCMInputA80()
        {
            ValidationManager validationManager = new ValidationManager();
        }

        /// <summary>
        /// Only defers to the base, so no range or other rule is set for the two input properties.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }

        #endregion

        #region ICfgSectionContentRCMInput Members

        /// <summary>
        /// Input Type
        /// </summary>
        [DataMember]
        public RCMInputType InputType
        {
            get;
            set;
        }

        /// <summary>
        /// Input State
        /// </summary>
        [DataMember]
        public InputType InputState
        {
            get;
            set;
        }

        #endregion

        #region IValue Members

        public override string Value
        {
            get
            {
                string sResult = string.Empty;
                return sResult.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }

        #endregion

        public override string DefaultUnit { get { return ""; } }
    }
}
