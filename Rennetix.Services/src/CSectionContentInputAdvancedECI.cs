/*
 * Advanced input settings for a configuration section: the load-curve base integration time, the
 * daily meter start time, the external synchronisation type and period, and the currency unit.
 * InitializeValidation adds range rules for the two integer settings. The text members return
 * empty strings, so the section has no text value of its own.
 */
using Rennetix.Services.Setup;
using Ixvetia.Validation;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Rennetix.Services
{
    [System.Runtime.Serialization.DataContractAttribute]
    public class CSectionContentInputAdvancedECI : CCfgSectionContentBase, ICfgSectionContentInputAdv
    {
        public CSectionContentInputAdvancedECI()
        {

        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int LoadCurveBaseIntegrationTime{ get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public TimeSpan DailyMeterStartTime { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public AdvInputExternalSynchroType InputExternalSynchroType { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute]
        public int ExternalSynchroPeriod { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute]
        public AdvInputCurrencyUnit AdvInputCurrencyUnit { get; set; }

        public override void InitializeValidation()
        {
            // The base setup runs first; the two rules below are then added to the inherited
            // ValidationManager.
            base.InitializeValidation();

            // Both settings must lie within 1 to 60, and the bounds are also passed as strings
            // alongside each message key. For example, a period of 0 or 61 fails its rule, while 1
            // and 60 pass.
            this.ValidationManager.SetRuleFor(() => LoadCurveBaseIntegrationTime, new RangeValidator<int>(1, 60), "EciAdvancedInputLoadCurveRangeValidation", new List<String>() { 1.ToString(), 60.ToString() });
            this.ValidationManager.SetRuleFor(() => ExternalSynchroPeriod, new RangeValidator<int>(1, 60), "EciAdvancedInputExternalSyncPeroidRangeValidation", new List<String>() { 1.ToString(), 60.ToString() }); 
        }

        public override string Value
        {
            get { return string.Empty.ToString(CultureInfo.InvariantCulture); }
        }

        public override string DefaultUnit
        {
            get { return ""; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

       
    }
}
