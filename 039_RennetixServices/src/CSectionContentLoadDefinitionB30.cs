/*
 * Configuration section content for load definitions: two serializable lists, of load values and
 * of CT values, plus an IsApplyComputed flag. The section has no single scalar, so Value, the
 * formatted string and the unit are all empty.
 */
using System;
using System.Runtime.Serialization;
using Ixvetia.Validation;
using Rennetix.Services.Setup;


namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentLoadDefinitionB30 : CCfgSectionContentBase, ICfgSectionContentLoadDefinition
    {
        public CSectionContentLoadDefinitionB30()
        {
            LoadValues = new System.Collections.Generic.List<CLoadDefinition>();
            CTValues = new System.Collections.Generic.List<CCTDefinition>();
        }
        public override void InitializeValidation()
        {
            // Adds no rules of its own, so only the base class rules apply.
            base.InitializeValidation();
        }

        [DataMember]
        public System.Collections.Generic.List<CLoadDefinition> LoadValues { get; set; }

        [DataMember]
        public System.Collections.Generic.List<CCTDefinition> CTValues { get; set; }

        [DataMember]
        public bool IsApplyComputed { get; set; }

        public override string Value
        {
            get
            {
                return string.Empty.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Ignores format and provider and returns the empty Value.
            return Value;
        }
    }
}  
