/*
 * Network section content with an hour-meter allocation and a trigger threshold that is
 * range-checked from 0 to 9999. The allocation choices are built in the constructor.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentNetworkA20v3 : CSectionContentNetwork
    {
        protected const string HourAllocationStr = "HourAllocation_";

        public CSectionContentNetworkA20v3()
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
        /// Three choices with values 0 to 2. Unlike the A10 and A40v3 classes, this list has no
        /// InPt entry and no E1 to E6 entries.
        /// </summary>
        public void AssignAvailableHourAllocation()
        {
            AvailableHourAllocation = new List<EnumValue>
            {
                new EnumValue {Value = 0, EnumStringId = HourAllocationStr + HourAllocation.AuxiliaryPowerSupply.ToString()},
                new EnumValue {Value = 1, EnumStringId = HourAllocationStr + HourAllocation.Currents.ToString()},
                new EnumValue {Value = 2, EnumStringId = HourAllocationStr + HourAllocation.PhaseToPhaseVoltage.ToString()}
            };
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
            // Calling the base method first keeps the inherited network rules, and this line adds
            // only the threshold range.
            ValidationManager.SetRuleFor(() => HourMeterTriggerThreshold, new RangeValidator<int>(0, 9999), "DirisDeviceHourMeterThresholdRangeValidation", new List<string> { 0.ToString(), 9999.ToString() });
        }
    }
}
