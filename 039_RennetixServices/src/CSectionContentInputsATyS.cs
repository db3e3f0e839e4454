namespace Rennetix.Services
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Setup;
    using System.Globalization;

    /// <summary>
    /// Section content holding the configured switch inputs; it has no scalar value, so Value,
    /// DefaultUnit and ToFormattedString all yield an empty string.
    /// </summary>
    [DataContract]
    public class CSectionContentInputsATyS : CCfgSectionContentBase, ICfgSectionContentInputs
    {
        #region Class Local Members
        private IList<CfgInput> m_CurrentInputs;
        #endregion

        #region CTORS
        /// <summary>
        /// Starts with an empty list so callers can add inputs without a null check;
        /// deserialization may replace it through the setter.
        /// </summary>
        public CSectionContentInputsATyS()
        {
            this.Inputs = new List<CfgInput>();
        }
        #endregion

        #region ICValueNotEditable Members

        /// <summary>
        /// Returns an empty string; the section has no single value.
        /// </summary>
        public override string Value
        {
            get
            {
                return string.Empty.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Returns the string based on the format
        /// </summary>
        /// <param name="format"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }


        /// <summary>
        /// Returns an empty default unit.
        /// </summary>
        public override string DefaultUnit
        {
            get { return "";}
        }

        #endregion

        #region ICfgSectionContentInputs Members

        /// <summary>
        /// Get or Set the inputs.
        /// </summary>
        [DataMember]
        public IList<CfgInput> Inputs
        {
            get { return m_CurrentInputs; }
            // No null guard: assigning null here leaves Inputs null for every later reader.
            set { m_CurrentInputs = value; }
        }
        #endregion

        /// <summary>
        /// Adds no rules of its own; only the base initialization runs.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }
    }
}
