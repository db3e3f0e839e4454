/*
 * Holds the load definition setup as two lists, one of load definitions and one of CT definitions,
 * plus an IsApplyComputed flag. Value, DefaultUnit and ToFormattedString return empty strings. The
 * KnownType attribute lets the data contract serializer accept CLoadDefinitionNewA40 instances in
 * this object graph.
 */
using Ixvetia.Validation;
using Rennetix.Services.Setup;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    /// <summary>
    /// A class that implements the Loads - Load Definition setup.
    /// 
    /// As used in service layer configuration file.
    /// </summary>
    [DataContract]
    [KnownType(typeof(CLoadDefinitionNewA40))]
    public class CSectionContentLoadDefinitionB30 : CCfgSectionContentBase, ICfgSectionContentLoadDefinition
    {
        #region Construction

        /// <summary>
        /// Starts both lists empty, so callers can add entries without a null check.
        /// </summary>
        public CSectionContentLoadDefinitionB30()
        {
            this.LoadValues = new List<CLoadDefinition>();
            this.CTValues = new List<CCTDefinition>();
        }

        /// <summary>
        /// Adds no rules of its own; only the base class's validation setup runs.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }

        #endregion

        #region ICfgSectionContentLoadDefinition Members

        [DataMember]
        public List<CLoadDefinition> LoadValues { get; set; }
        [DataMember]
        public List<CCTDefinition> CTValues { get; set; }
        [DataMember]
        public bool IsApplyComputed { get; set; }

        #endregion

        #region IValue Members

        public override string Value
        {
            get
            {
                // Return the value as string
                var value = string.Empty;
                return value.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        #endregion
    }
}
