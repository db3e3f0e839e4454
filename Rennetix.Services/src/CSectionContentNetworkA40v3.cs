/*
 * Network section content built on the VT variant that adds an hour-meter allocation, a trigger
 * threshold and the list of allocation choices. The constructor builds that list after the base
 * constructors have run. InitializeValidation extends the inherited rules with a 0 to 9999 range
 * on the threshold and passes both bounds as message arguments.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentNetworkA40v3 : CSectionContentNetworkWithVT
    {
        /// <summary>
        /// Prefix joined to a HourAllocation name to form each EnumStringId; for example, with
        /// Currents it gives HourAllocation_Currents.
        /// </summary>
        protected const string HourAllocationStr = "HourAllocation_";

        public CSectionContentNetworkA40v3()
        {
            AssignAvailableHourAllocation();
        }

        [DataMember]
        public HourAllocation HoursMeterAllocation { get; set; }

        [DataMember]
        public int HourMeterTriggerThreshold { get; set; }


        [DataMember]
        public IList<EnumValue> AvailableHourAllocation { get; set; }

        /// <summary>
        /// Nine choices with contiguous values 0 to 8. The three entries shared with the other
        /// network classes come first, then E1 to E6 as values 3 to 8, so a choice's Value here
        /// matches its position in the list.
        /// </summary>
        public void AssignAvailableHourAllocation()
        {
            AvailableHourAllocation = new List<EnumValue>
            {
                new EnumValue {Value = 0, EnumStringId = HourAllocationStr + HourAllocation.AuxiliaryPowerSupply.ToString()},
                new EnumValue {Value = 1, EnumStringId = HourAllocationStr + HourAllocation.Currents.ToString()},
                new EnumValue {Value = 2, EnumStringId = HourAllocationStr + HourAllocation.PhaseToPhaseVoltage.ToString()},
                new EnumValue {Value = 3, EnumStringId = HourAllocationStr + HourAllocation.E1.ToString()},
                new EnumValue {Value = 4, EnumStringId = HourAllocationStr + HourAllocation.E2.ToString()},
                new EnumValue {Value = 5, EnumStringId = HourAllocationStr + HourAllocation.E3.ToString()},
                new EnumValue {Value = 6, EnumStringId = HourAllocationStr + HourAllocation.E4.ToString()},
                new EnumValue {Value = 7, EnumStringId = HourAllocationStr + HourAllocation.E5.ToString()},
                new EnumValue {Value = 8, EnumStringId = HourAllocationStr + HourAllocation.E6.ToString()}
            };
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
            // Uses the same rule id and bounds as the A10 and A20v3 classes, so all three report
            // the same message.
            ValidationManager.SetRuleFor(() => HourMeterTriggerThreshold, new RangeValidator<int>(0, 9999), "DirisDeviceHourMeterThresholdRangeValidation", new List<string> { 0.ToString(), 9999.ToString() });
        }
    }
}
