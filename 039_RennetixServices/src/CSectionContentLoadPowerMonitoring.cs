/*
 * Holds four integer settings, a power threshold and a power hysteresis for each of two sources,
 * and registers a range rule for each in InitializeValidation. Like the other sections, it reports
 * an empty value, unit and formatted string.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Globalization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentLoadPowerMonitoring : CCfgSectionContentBase, ISwitchLoadPowerMonitoring
    {
        #region Public Properties

        [DataMember]
        public int Source1PowerThreshold { get; set; }

        [DataMember]
        public int Source1PowerHysteresis { get; set; }

        [DataMember]
        public int Source2PowerThreshold { get; set; }

        [DataMember]
        public int Source2PowerHysteresis { get; set; }

        #endregion Public Properties

        #region Public Methods 

        /// <summary>
        /// Calls the base first, then binds each property to a RangeValidator over 0 and 2000. Each
        /// rule carries a message key and the two bounds as text, "0" and "2000", as its argument
        /// list. The threshold rules of both sources share one key, as do the hysteresis rules, so
        /// a change to a key affects both sources.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();

            ValidationManager.SetRuleFor(() => Source1PowerThreshold, new Ixvetia.Validation.RangeValidator<int>((int)0, (int)2000), "DirisDeviceSourcePowerThresholdRangeValidation", new List<string> { ((int)0).ToString(), ((int)2000).ToString() });
            ValidationManager.SetRuleFor(() => Source1PowerHysteresis, new Ixvetia.Validation.RangeValidator<int>((int)0, (int)2000), "DirisDeviceSourcePowerHysteresisRangeValidation", new List<string> { ((int)0).ToString(), ((int)2000).ToString() });
            ValidationManager.SetRuleFor(() => Source2PowerThreshold, new Ixvetia.Validation.RangeValidator<int>((int)0, (int)2000), "DirisDeviceSourcePowerThresholdRangeValidation", new List<string> { ((int)0).ToString(), ((int)2000).ToString() });
            ValidationManager.SetRuleFor(() => Source2PowerHysteresis, new Ixvetia.Validation.RangeValidator<int>((int)0, (int)2000), "DirisDeviceSourcePowerHysteresisRangeValidation", new List<string> { ((int)0).ToString(), ((int)2000).ToString() });
        }
        #endregion Public Methods
        #region  ICfgSectionChild Members

        public override string Value
        {
            get
            {
                string strValue = string.Empty;
                return strValue.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }

        #endregion
    }
}
