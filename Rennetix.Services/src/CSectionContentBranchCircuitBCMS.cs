using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// Data Contract class CfgSectionContentBranchCircuit
    /// </summary>
    [DataContract]
    public class CSectionContentBranchCircuitBCMS : CCfgSectionContentBase, ICfgSectionBranchCircuit
    {
        #region Costructor
        /// <summary>
        /// Public parameterless constructor for serialization (used by DataContractSerializer).
        /// </summary>
        public CSectionContentBranchCircuitBCMS() 
        {
            // DataContractSerializer does not run this constructor, so after deserialization any
            // list missing from the payload stays null instead of empty.
            PB1ABreakerSize = new List<CBranchCircuit>();
            PB1BBreakerSize = new List<CBranchCircuit>();
            PB2ABreakerSize = new List<CBranchCircuit>();
            PB2BBreakerSize = new List<CBranchCircuit>();
        }
        #endregion

        /// <summary>
        /// Gets or sets the Data
        /// </summary>
        [DataMember]
        public List<CBranchCircuit> PB1ABreakerSize { get; set; }

        /// <summary>
        /// Gets or sets the Data
        /// </summary>
        [DataMember]
        public List<CBranchCircuit> PB1BBreakerSize { get; set; }

        /// <summary>
        /// Gets or sets the Data
        /// </summary>
        [DataMember]
        public List<CBranchCircuit> PB2ABreakerSize { get; set; }

        /// <summary>
        /// Gets or sets the Data
        /// </summary>
        [DataMember]
        public List<CBranchCircuit> PB2BBreakerSize { get; set; }

        /// <summary>
        /// Kept as a plain number beside the four lists; nothing in this class ties it to how many
        /// of them are filled.
        /// </summary>
        [DataMember]
        public int PBCount { get; set; }


        /// <summary>
        /// Gets the value of CfgSectionContentBranchCircuit
        /// </summary>
        public override string Value
        {
            // This section has no single scalar value, so it always reports an empty string.
            get
            {
                // Calling ToString with a culture on a string returns the same string, so the
                // result is always empty.
                string Value = string.Empty;
                return Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets protocol data model content formatted with the given format.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="provider">The format provider.</param>
        /// <returns>
        /// The formatted string
        /// </returns>
        public override string ToFormattedString(string format, System.IFormatProvider provider)
        {
            // The format and provider are ignored because Value is always empty.
            return Value;
        }

        /// <summary>
        /// Gets the default unit of the property.
        /// </summary>
        /// <value>
        /// The default unit.
        /// </value>
        public override string DefaultUnit
        {
            // Breaker size lists carry no unit of their own.
            get
            {
                return string.Empty;
            }
        }

    }
}
