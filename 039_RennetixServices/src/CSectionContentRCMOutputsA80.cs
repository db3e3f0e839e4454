/*
 * Serializable configuration section listing RCM outputs as CSectionContentRCMOutputA80 items.
 * InitializeValidation only runs the base setup and does not reach into the outputs, so each
 * item's own InitializeValidation is not called from here. Value is always empty, and
 * ToFormattedString returns it unchanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Ixvetia.Validation;
using System.Linq.Expressions;
using Rennetix.Services.Setup;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentRCMOutputsA80 : CCfgSectionContentBase, ICfgSectionContentRCMOutputs
    {
        #region Constructor

        public CSectionContentRCMOutputsA80()
        {
            ValidationManager validationManager = new ValidationManager();
            // The list starts empty rather than null, so outputs can be added right after
            // construction.
            Outputs = new List<CSectionContentRCMOutputA80>();
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }

        #endregion

        

        #region ICfgSectionContentRCMOutputs Members

        /// <summary>
        /// Outputs
        /// </summary>
        [DataMember]
        public List<CSectionContentRCMOutputA80> Outputs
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

        /// <summary>
        /// No unit applies, so the empty string is returned.
        /// </summary>
        public override string DefaultUnit { get { return ""; } }
    }
}
