namespace Rennetix.Services
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Setup;
    using System.Globalization;

    /// <summary>
    /// Section content holding the configured switch outputs; like the inputs section, it exposes
    /// no scalar value.
    /// </summary>
    [DataContract]
    public class CSectionContentOutputsATyS : CCfgSectionContentBase, ICfgSectionContentOutput
    {
        #region Class Local Members
        private IList<CfgOutput> m_CurrentOutputs;
        #endregion

        #region CTORS
        /// <summary>
        /// Starts with an empty list so callers can add outputs without a null check.
        /// </summary>
        public CSectionContentOutputsATyS()
        {
            this.Outputs = new List<CfgOutput>();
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

        #region ICfgSectionContentOutputs Members

        /// <summary>
        /// Get or Set the Outputs.
        /// </summary>
        [DataMember]
        public IList<CfgOutput> Outputs
        {
            get { return m_CurrentOutputs; }
            // No null guard: assigning null here leaves Outputs null for every later reader.
            set { m_CurrentOutputs = value; }
        }
        #endregion

        /// <summary>
        /// Adds no output rules of its own; only the base initialization runs.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }
    }
}
