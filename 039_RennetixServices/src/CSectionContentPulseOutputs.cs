/*
 * Holds the pulse output settings of a configuration section as a serializable list of
 * CfgPulseOutput items, exposed through ICfgSectionPulseOutputs. Its value, default unit and
 * formatted string are all empty, so the section carries its data only through the list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    public interface ICfgSectionPulseOutputs : ICfgSection
    {
        List<CfgPulseOutput> PulseOutputs { get; set; }
    }

    [DataContract]
    public class CSectionContentPulseOutputs : CCfgSectionContentBase, ICfgSectionPulseOutputs
    {
        #region Properties
        private List<CfgPulseOutput> _PulseOutputs;

        [DataMember]
        public List<CfgPulseOutput> PulseOutputs
        {
            get { return _PulseOutputs; }
            set { _PulseOutputs = value; }
        }
        #endregion

        public CSectionContentPulseOutputs()
        {
            // When the object is built with new, the list starts empty, so items can be added
            // without a null check.
            PulseOutputs = new List<CfgPulseOutput>();
        }

        #region IValue Members
        public override string Value
        {
            get
            {
                var retVal = string.Empty;

                return retVal.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Ignores format and provider and returns Value, which is always the empty string.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
        #endregion
    }
}
