/*
 * Defines a network configuration section with the same nominal voltage, hour-meter allocation and
 * hour-meter threshold settings as the A60 section, also layered on the voltage-transformer
 * network section. The constructor fills the allocation choice list. InitializeValidation runs the
 * base rules before adding its own two range rules to the manager the base has just created.
 */
#region Using Directives

using System.Runtime.Serialization;
using Ixvetia.Validation;
using System.Collections.Generic;

#endregion

namespace Rennetix.Services
{
    [System.Runtime.Serialization.DataContractAttribute()]
    public class CSectionContentNetworkA80 : CSectionContentNetworkWithVT
    {
        /// <summary>
        /// Key prefix joined to each allocation member name, for example "HourAllocation_E1" for
        /// HourAllocation.E1.
        /// </summary>
        protected const string HourAllocationStr = "HourAllocation_";

        public CSectionContentNetworkA80()
        {
            AssignAvailableHourAllocation();
        }

        public override void InitializeValidation()
        {
            // The base assigns a new ValidationManager, so it has to run before the two rules
            // below are registered; otherwise they would be discarded.
            base.InitializeValidation();

            ValidationManager.SetRuleFor(() => NominalVoltage, new RangeValidator<int>(100, 600), "DirisDeviceNominalVoltageRangeValidation", new List<string>() { 100.ToString(), 600.ToString() });
            // The threshold accepts 0 up to 9999; the same two bounds are passed as strings for
            // the message text.
            ValidationManager.SetRuleFor(() => HourMeterTriggerThreshold, new RangeValidator<int>(0, 9999), "DirisDeviceHourMeterThresholdRangeValidation", new List<string>() { 0.ToString(), 9999.ToString() });
        }

        [DataMember]
        public int NominalVoltage { get; set; }

        [DataMember]
        public HourAllocation HoursMeterAllocation { get; set; }

        [DataMember]
        public int HourMeterTriggerThreshold { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableHourAllocation { get; set; }

        /// <summary>
        /// Each call replaces the list with nine fresh entries in fixed order, from
        /// AuxiliaryPowerSupply to E6. Each entry pairs the enum's integer value with its prefixed
        /// member name.
        /// </summary>
        public void AssignAvailableHourAllocation()
        {
            AvailableHourAllocation = new List<EnumValue>();
            AvailableHourAllocation.Add(new EnumValue { Value = (int)(HourAllocation.AuxiliaryPowerSupply), EnumStringId = HourAllocationStr + HourAllocation.AuxiliaryPowerSupply.ToString() });
            AvailableHourAllocation.Add(new EnumValue { Value = (int)(HourAllocation.Currents), EnumStringId = HourAllocationStr + HourAllocation.Currents.ToString() });
            AvailableHourAllocation.Add(new EnumValue { Value = (int)(HourAllocation.PhaseToPhaseVoltage), EnumStringId = HourAllocationStr + HourAllocation.PhaseToPhaseVoltage.ToString() });
            AvailableHourAllocation.Add(new EnumValue { Value = (int)(HourAllocation.E1), EnumStringId = HourAllocationStr + HourAllocation.E1.ToString() });
            AvailableHourAllocation.Add(new EnumValue { Value = (int)(HourAllocation.E2), EnumStringId = HourAllocationStr + HourAllocation.E2.ToString() });
            AvailableHourAllocation.Add(new EnumValue { Value = (int)(HourAllocation.E3), EnumStringId = HourAllocationStr + HourAllocation.E3.ToString() });
            AvailableHourAllocation.Add(new EnumValue { Value = (int)(HourAllocation.E4), EnumStringId = HourAllocationStr + HourAllocation.E4.ToString() });
            AvailableHourAllocation.Add(new EnumValue { Value = (int)(HourAllocation.E5), EnumStringId = HourAllocationStr + HourAllocation.E5.ToString() });
            AvailableHourAllocation.Add(new EnumValue { Value = (int)(HourAllocation.E6), EnumStringId = HourAllocationStr + HourAllocation.E6.ToString() });
        }
    }
}
