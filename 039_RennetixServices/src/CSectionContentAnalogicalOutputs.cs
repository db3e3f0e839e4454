/*
 * Holds the analog output settings as one serializable configuration section, with the list of
 * outputs as its only data member. The value-related overrides from the base contract all produce
 * an empty string, so the section has no scalar value or unit of its own.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Rennetix.Services.Setup;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentAnalogicalOutputs : CCfgSectionContentBase, ICfgSectionContentAnalogicalOutputs
    {
        public CSectionContentAnalogicalOutputs()
        {
            // Starts with an empty list so outputs can be added without a null check; the data
            // contract serializer runs no constructor, so a deserialized list comes only from the
            // stored member.
            this.AnalogicalOutputs = new List<CfgAnalogicalOutput>();
        }
        private List<CfgAnalogicalOutput> analogicalOutputs;
        [DataMember]
        public List<CfgAnalogicalOutput> AnalogicalOutputs
        {
            get { return analogicalOutputs; }
            set { analogicalOutputs = value; }
        }
        #region IValue Members

        /// <summary>
        /// Value
        /// </summary>
        public override string Value
        {
            get
            {
                string value = string.Empty;
                // The result is always an empty string; formatting it with the invariant culture
                // does not change it.
                return value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Default unit
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Ignores the format and the provider and returns the same empty Value.
            return Value;
        }
        #endregion
    }
}
