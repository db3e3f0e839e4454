/*
 * Serializable B30 input/output section holding two lists of CfgInputOutputBase items. Unlike the
 * alarm sections it derives from CValue, and its text value and unit are always empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Validation;
using System.Linq.Expressions;
using System.Globalization;

namespace Rennetix.Services
{
    /// <summary>
    /// Diris B30 CSectionContentIOB30s content.
    /// </summary>
    [DataContract]
    public class CSectionContentIOB30 : CValue
    {
        /// <summary>
        /// Both lists start empty, so a new instance can be filled without null checks;
        /// deserialization does not run this constructor.
        /// </summary>
        public CSectionContentIOB30()
        {
            Inputs = new List<CfgInputOutputBase>();
            Outputs = new List<CfgInputOutputBase>();
        }

        /// <summary>
        /// Collection of inputs. 
        /// </summary>
        [DataMember]
        public IList<CfgInputOutputBase> Inputs { get; set; }
        /// <summary>
        /// Collection of outputs. 
        /// </summary>
        [DataMember]
        public IList<CfgInputOutputBase> Outputs { get; set; }
        /// <summary>
        /// Access to content of this value.
        /// </summary>
        public override string Value
        {
            get
            {
                // Returns an empty string regardless of the list contents.
                String str = string.Empty;
                return str.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public override string DefaultUnit
        {
            get { return String.Empty; }
        }
        /// <summary>
        /// Ignores format and provider and returns Value.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return this.Value;
        }
    }
}
