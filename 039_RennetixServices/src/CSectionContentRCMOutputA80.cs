/*
 * Serializable data for a single RCM output, its type and state, kept in the Outputs list of
 * CSectionContentRCMOutputsA80. Unlike its sibling classes it has no base class and holds its own
 * ValidationManager property.
 */
using System;
using Ixvetia.Validation;
using System.Linq.Expressions;
using Rennetix.Services.Setup;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentRCMOutputA80
    {
        #region Constructor

        public CSectionContentRCMOutputA80()
        {
            ValidationManager validationManager = new ValidationManager();
        }

        /// <summary>
        /// Each call installs a fresh ValidationManager and drops any earlier rules; nothing else
        /// here sets the property.
        /// </summary>
        public void InitializeValidation()
        {
            ValidationManager = new ValidationManager();
        }

        #endregion

        /// <summary>
        /// Output Type
        /// </summary>
        [DataMember]
        public RCMOutputType OutputType
        {
            get;
            set;
        }

        /// <summary>
        /// Output State
        /// </summary>
        [DataMember]
        public OutputType OutputState
        {
            get;
            set;
        }

        public ValidationManager ValidationManager
        {
            get;
            set;
        }
    }
}
