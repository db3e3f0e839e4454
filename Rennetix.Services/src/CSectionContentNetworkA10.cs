/*
 * Network section content that adds an hour-meter allocation, its trigger threshold and the
 * allocation choices offered for it. The constructor fills the choice list, and
 * InitializeValidation adds a 0 to 9999 range rule for the threshold on top of the base rules.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentNetworkA10 : CSectionContentNetwork
    {
        protected const string HourAllocationStr = "HourAllocation_";

        public CSectionContentNetworkA10()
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
        /// Four choices, with InPt as value 9. Values 3 to 8 are skipped, so a choice's Value is
        /// not its position in the list.
        /// </summary>
        public void AssignAvailableHourAllocation()
        {
            AvailableHourAllocation = new List<EnumValue>
            {
                new EnumValue {Value = 0, EnumStringId = HourAllocationStr + HourAllocation.AuxiliaryPowerSupply.ToString()},
                new EnumValue {Value = 1, EnumStringId = HourAllocationStr + HourAllocation.Currents.ToString()},
                new EnumValue {Value = 2, EnumStringId = HourAllocationStr + HourAllocation.PhaseToPhaseVoltage.ToString()},
                new EnumValue {Value = 9, EnumStringId = HourAllocationStr + HourAllocation.InPt.ToString()}
            };
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();
            // The two strings after the message id carry the bounds 0 and 9999 as text for the
            // message.
            ValidationManager.SetRuleFor(() => HourMeterTriggerThreshold, new RangeValidator<int>(0, 9999), "DirisDeviceHourMeterThresholdRangeValidation", new List<string> { 0.ToString(), 9999.ToString() });
        }
    }
}
