/*
 * Defines the measurement settings record and its device-specific subclasses. The base class
 * constructor fills two option lists of integration periods, one for AvgMaxI and one for
 * AvgMaxPQS, each with the same eight periods from TwoSeconds to SixtyMinutes. Value, DefaultUnit
 * and ToFormattedString all yield an empty string, and InitializeValidation adds no rules of its
 * own. The A10 and A20 variants change nothing. The A40 and A60 variants build on
 * CSectionContentMeasurementWithFUV, and the two A40 variants each add four boolean flags.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Dynamic;
using System.Globalization;
using Ixvetia.Validation;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentMeasurement : CCfgSectionContentBase, ICfgSectionContentMeasurement
    {
        protected const string IntegrationTopStr = "IntegrationTop_";
        /// <summary>
        /// Joined with an IntegrationPeriod member name to form each option's EnumStringId;
        /// IntegrationPeriodStr + "TenMinutes" gives "IntegrationPeriod_TenMinutes".
        /// </summary>
        protected const string IntegrationPeriodStr = "IntegrationPeriod_";

        public CSectionContentMeasurement()
        {
            // Both methods are virtual, so a subclass override runs here, before that subclass's
            // own constructor body. A DataContractSerializer does not run constructors, so a
            // deserialized instance holds only the lists present in its data.
            AssignAvailableMaxAvgCurrentIntegrationPeriod();
            AssignAvailableMaxAvgPQSIntegrationPeriod();
        }

        /// <summary>
        /// The period chosen here should be one of the entries in
        /// AvailableMaxAvgCurrentIntegrationPeriod.
        /// </summary>
        [DataMember]
        public IntegrationPeriod AvgMaxI { get; set; }

        /// <summary>
        /// Its allowed values are listed in AvailableMaxAvgPQSIntegrationPeriod.
        /// </summary>
        [DataMember]
        public IntegrationPeriod AvgMaxPQS { get; set; }

        /// <summary>
        /// Marked DataMember, so the option lists travel with the record alongside the selected
        /// periods.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableMaxAvgCurrentIntegrationPeriod { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableMaxAvgPQSIntegrationPeriod { get; set; }

        public override string Value
        {
            get
            {
                string strValue = string.Empty;
                // Returns string.Empty unchanged, so Value is always "" whatever the selected
                // periods are.
                return strValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Property to get DefaultUnit of Setup section
        /// </summary>
        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Both arguments are ignored, and the result is the empty Value.
        /// </summary>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }

        /// <summary>
        /// Function to initialize validation for class members
        /// </summary>
        public override void InitializeValidation()
        {
            // Delegates to the base class only; no rule is registered for AvgMaxI or AvgMaxPQS
            // here.
            base.InitializeValidation();
        }

        /// <summary>
        /// Assign all possible enumeration values for AvgMaxI property
        /// </summary>
        public virtual void AssignAvailableMaxAvgCurrentIntegrationPeriod()
        {
            // Replaces any earlier list, so a second call yields eight entries again, not sixteen.
            AvailableMaxAvgCurrentIntegrationPeriod = new List<EnumValue>();
            // Value is the enum's integer and EnumStringId the prefixed name, such as
            // "IntegrationPeriod_TwoSeconds"; entries keep the order added, shortest period first.
            AvailableMaxAvgCurrentIntegrationPeriod.Add(new EnumValue() { Value =((int)IntegrationPeriod.TwoSeconds), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwoSeconds.ToString() });
            AvailableMaxAvgCurrentIntegrationPeriod.Add(new EnumValue() { Value = ((int)IntegrationPeriod.FiveMinutes), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FiveMinutes.ToString() });
            AvailableMaxAvgCurrentIntegrationPeriod.Add(new EnumValue() { Value = ((int)IntegrationPeriod.EightMinutes), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.EightMinutes.ToString() });
            AvailableMaxAvgCurrentIntegrationPeriod.Add(new EnumValue() { Value = ((int)IntegrationPeriod.TenMinutes), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenMinutes.ToString() });
            AvailableMaxAvgCurrentIntegrationPeriod.Add(new EnumValue() { Value = ((int)IntegrationPeriod.FifteenMinutes), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FifteenMinutes.ToString() });
            AvailableMaxAvgCurrentIntegrationPeriod.Add(new EnumValue() { Value = ((int)IntegrationPeriod.TwentyMinutes), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwentyMinutes.ToString() });
            AvailableMaxAvgCurrentIntegrationPeriod.Add(new EnumValue() { Value = ((int)IntegrationPeriod.ThirtyMinutes), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.ThirtyMinutes.ToString() });
            AvailableMaxAvgCurrentIntegrationPeriod.Add(new EnumValue() { Value = ((int)IntegrationPeriod.SixtyMinutes), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.SixtyMinutes.ToString() });
        }

        /// <summary>
        /// Builds a separate list with the same eight entries; the two lists are distinct objects,
        /// so editing one leaves the other unchanged.
        /// </summary>
        public virtual void AssignAvailableMaxAvgPQSIntegrationPeriod()
        {
            AvailableMaxAvgPQSIntegrationPeriod = new List<EnumValue>();
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue() { Value = ((int)IntegrationPeriod.TwoSeconds), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwoSeconds.ToString() });
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue() { Value = ((int)IntegrationPeriod.FiveMinutes), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FiveMinutes.ToString() });
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue() { Value = ((int)IntegrationPeriod.EightMinutes), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.EightMinutes.ToString() });
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue() { Value = ((int)IntegrationPeriod.TenMinutes), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TenMinutes.ToString() });
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue() { Value = ((int)IntegrationPeriod.FifteenMinutes), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.FifteenMinutes.ToString() });
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue() { Value = ((int)IntegrationPeriod.TwentyMinutes), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.TwentyMinutes.ToString() });
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue() { Value = ((int)IntegrationPeriod.ThirtyMinutes), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.ThirtyMinutes.ToString() });
            AvailableMaxAvgPQSIntegrationPeriod.Add(new EnumValue() { Value = ((int)IntegrationPeriod.SixtyMinutes), EnumStringId = IntegrationPeriodStr + IntegrationPeriod.SixtyMinutes.ToString() });
        }
    }

    /// <summary>
    /// Inherits both option lists and all behaviour unchanged; its InitializeValidation only runs
    /// the base version.
    /// </summary>
    public class CSectionContentMeasurementA10 : CSectionContentMeasurement
    {
        public CSectionContentMeasurementA10():base()
        {
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }
    }

    /// <summary>
    /// Same as the base measurement section, with no added fields or rules.
    /// </summary>
    public class CSectionContentMeasurementA20v2 : CSectionContentMeasurement
    {
        public CSectionContentMeasurementA20v2():base()
        {
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }
    }

    /// <summary>
    /// Another variant that adds nothing beyond the base class.
    /// </summary>
    public class CSectionContentMeasurementA20v3 : CSectionContentMeasurement
    {
        public CSectionContentMeasurementA20v3()
            : base()
        {
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }
    }

    /// <summary>
    /// Adds four boolean flags marked DataMember, each false until set.
    /// </summary>
    [DataContract]
    public class CSectionContentMeasurementA40v2 : CSectionContentMeasurementWithFUV
    {
        public CSectionContentMeasurementA40v2()
            : base()
        {
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }

        [DataMember]
        public bool PowerStoragePplus { get; set; }

        [DataMember]
        public bool PowerStoragePminus { get; set; }

        [DataMember]
        public bool PowerStorageQplus { get; set; }

        [DataMember]
        public bool PowerStorageQminus { get; set; }
    }

    /// <summary>
    /// Same four flags as the A40v2 variant but declared again, as the two classes share no type
    /// that holds them.
    /// </summary>
    [DataContract]
    public class CSectionContentMeasurementA40v3 : CSectionContentMeasurementWithFUV
    {
        public CSectionContentMeasurementA40v3()
            : base()
        {
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }

        [DataMember]
        public bool PowerStoragePplus { get; set; }

        [DataMember]
        public bool PowerStoragePminus { get; set; }

        [DataMember]
        public bool PowerStorageQplus { get; set; }

        [DataMember]
        public bool PowerStorageQminus { get; set; }
    }

    /// <summary>
    /// Adds no fields or rules beyond CSectionContentMeasurementWithFUV.
    /// </summary>
    [DataContract]
    public class CSectionContentMeasurementA60 : CSectionContentMeasurementWithFUV
    {
        public CSectionContentMeasurementA60()
            : base()
        {
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
        }
    }
}
