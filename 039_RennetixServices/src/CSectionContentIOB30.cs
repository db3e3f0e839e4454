/*
 * Holds a section's input and output configuration lists as two serializable members of a CValue,
 * and starts both as empty lists. Its string overrides all yield empty text, so the section
 * reports no single value of its own.
 */
namespace Rennetix.Services
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Globalization;

    [DataContract]
    public class CSectionContentIOB30: CValue
    {
        #region Local variables
        private IList<CfgInputOutputBase> m_inputs;
        private IList<CfgInputOutputBase> m_outputs;
        #endregion

        #region Ctors
        /// <summary>
        /// Starting both lists empty lets callers add items without a null check, though the
        /// setters can still replace either list with null.
        /// </summary>
        public CSectionContentIOB30()
        {
            Inputs = new List<CfgInputOutputBase>();
            Outputs = new List<CfgInputOutputBase>();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Available inputs
        /// </summary>
        [DataMember]
        public IList<CfgInputOutputBase> Inputs
        {
            get { return m_inputs; }
            set { m_inputs = value; }
        }

        /// <summary>
        /// Available outputs
        /// </summary>        
        [DataMember]
        public IList<CfgInputOutputBase> Outputs
        {
            get { return m_outputs; }
            set { m_outputs = value; }
        }
        #endregion

        #region Overrides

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

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Ignores format and provider and returns Value, so the result is empty text for any
        /// arguments.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        #endregion
    }
}
