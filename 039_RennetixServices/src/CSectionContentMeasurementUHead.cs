/*
 * Describes a measurement head section as a data contract: an instantaneous integration period
 * number, an average integration period, a THD rank number, and the list of integration periods
 * offered as choices. The constructor fills that choice list, so every instance built in code
 * starts with twelve entries. Each entry pairs a numeric code with a string id made from a fixed
 * prefix and an IntegrationPeriod member name. InitializeValidation adds a range rule for the
 * instantaneous period on top of the base rules, and the IValue members return no section-specific
 * text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    /// <summary>
    /// Data contract for measurements - head section of UPSys
    /// </summary>
    [DataContract]
    public class CSectionContentMeasurementUHead : CCfgSectionContentBase,ICfgSectionContentMeasurement
    {
        /// <summary>
        /// Prefix joined to an IntegrationPeriod member name to form a string id, e.g.
        /// "IntegrationPeriod_" + "OneMinute" gives "IntegrationPeriod_OneMinute".
        /// </summary>
        protected const string IntegrationPeriodStr = "IntegrationPeriod_";
                /// <summary>
        /// Contents of the measurement instantaneous integration period
        /// </summary>
        #region Integration period Instantenous
        private int _integrationPeriodinst;

        /// <summary>
        /// Gets or sets the instantaneous integration period.
        /// </summary>
        [DataMember]
        public int IntegrationPeriodInst
        {
            get { return _integrationPeriodinst; }
            // The setter accepts any int; the 1 to 300 bound is checked only through the rule
            // added in InitializeValidation.
            set { _integrationPeriodinst = value; }
        }
        #endregion

        
        #region Integration period AVG
        private IntegrationPeriod _integrationPeriodAvg;

        /// <summary>
        /// Gets or sets the average integration period.
        /// </summary>
        [DataMember]
        public IntegrationPeriod IntegrationPeriodAvg
        {
            get { return _integrationPeriodAvg; }
            set { _integrationPeriodAvg = value; }
        }
        #endregion
        

        #region Rank number THD
        private B30RankNumber _rankNumberTHD;

        /// <summary>
        /// Gets or sets the THD rank number.
        /// </summary>
        [DataMember]
        public B30RankNumber RankNumberTHD
        {
            get { return _rankNumberTHD; }
            set { _rankNumberTHD = value; }
        }
        #endregion
        /// <summary>
        /// Contents of the available integration periods
        /// </summary>
        #region Available integration period Inst
        private IList<EnumValue> _availableIntegrationPeriod;

        /// <summary>
        /// Serialized like the other members, so a deserialized instance holds the list from the
        /// data rather than one rebuilt by the constructor, since DataContractSerializer does not
        /// run constructors.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableIntegrationPeriod
        {
            get
            {
                return (_availableIntegrationPeriod);
            }
            set
            {
                _availableIntegrationPeriod = value;
            }
        }
        #endregion
        public CSectionContentMeasurementUHead()
        {
                      // Runs on every construction so a new section offers the full period list
                      // without a separate call.
                      AssignAvailableMemoryIntegrationPeriod();
        }
        public override void InitializeValidation()
        {
            // Base rules are set up first; this override only adds one rule on top of them.
            base.InitializeValidation();
            
            // Checks IntegrationPeriodInst against 1 and 300; the same bounds are also passed as
            // strings next to the message key.
            ValidationManager.SetRuleFor(() => IntegrationPeriodInst, new RangeValidator<int>(1,300), "DirisDeviceIntegrationPeriodInstRangeValidation", new List<string> { 1.ToString(), 300.ToString() });
        }
        /// <summary>
        /// Assigns the available memory integration period
        /// Description = Per ixvetia database in SCD_TableData_19.xlsm
        /// </summary>
        public void AssignAvailableMemoryIntegrationPeriod()
        {
            // A new list replaces any earlier one, so calling this again resets the choices
            // instead of appending duplicates.
            AvailableIntegrationPeriod = new List<EnumValue>();
            // Codes do not follow list order: ThreeMinutes gets 11 while FiveMinutes gets 4, so a
            // position in the list cannot stand in for the code.
            AvailableIntegrationPeriod.Add(new EnumValue { Value = 2, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.OneMinute.ToString() });
            AvailableIntegrationPeriod.Add(new EnumValue { Value = 3, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwoMinutes.ToString() });
            AvailableIntegrationPeriod.Add(new EnumValue { Value = 11, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.ThreeMinutes.ToString() });
            AvailableIntegrationPeriod.Add(new EnumValue { Value = 12, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FourMinutes.ToString() });
            AvailableIntegrationPeriod.Add(new EnumValue { Value = 4, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FiveMinutes.ToString() });
            AvailableIntegrationPeriod.Add(new EnumValue { Value = 13, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.SixMinutes.ToString() });
            AvailableIntegrationPeriod.Add(new EnumValue { Value = 6, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenMinutes.ToString() });
            AvailableIntegrationPeriod.Add(new EnumValue { Value = 14, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwelveMinutes.ToString() });
            AvailableIntegrationPeriod.Add(new EnumValue { Value = 7, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FifteenMinutes.ToString() });
            AvailableIntegrationPeriod.Add(new EnumValue { Value = 8, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwentyMinutes.ToString() });
            AvailableIntegrationPeriod.Add(new EnumValue { Value = 9, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.ThirtyMinutes.ToString() });
            AvailableIntegrationPeriod.Add(new EnumValue { Value = 10, EnumStringId = IntegrationPeriodStr + IntegrationPeriod.SixtyMinutes.ToString() });
        }


        #region IValue Members

        /// <summary>
        /// Method to return value
        /// </summary>
        public override string Value
        {
            get
            {
                string retVal = string.Empty;
                // Always yields an empty string; the invariant culture argument does not change
                // it.
                return retVal.ToString(CultureInfo.InvariantCulture);
            }
        }

        public override string DefaultUnit
        {
            get { return string.Empty; }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // Ignores format and provider and returns whatever Value yields.
            return Value;
        }



        #endregion
    }
}
