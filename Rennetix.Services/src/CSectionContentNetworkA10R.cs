/*
 * Extends the retrofit network section with hour meter settings and the list of hour allocation
 * choices, which the constructor builds. InitializeValidation adds a 0 to 9999 range rule for the
 * trigger threshold on top of the base rules.
 */
using Ixvetia.Framework.Extension;
using Ixvetia.Validation;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Rennetix.Services.Setup;

namespace Rennetix.Services
{

    [DataContract]
    public class CSectionContentNetworkA10R : CSectionContentNetworkRetrofit
    {
        /// <summary>
        /// Prefix for each choice's string id, for example "HourAllocation_Currents".
        /// </summary>
        protected const string HourAllocationStr = "HourAllocation_";

        public CSectionContentNetworkA10R()
        {
            this.AssignAvailableHourAllocation();
        }


        [DataMember]
        public HourAllocation HoursMeterAllocation { get; set; }
        [DataMember]
        public int HourMeterTriggerThreshold { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableHourAllocation { get; set; }

        #region Assign available enums

        public void AssignAvailableHourAllocation()
        {
            // A new list is built on each call; it holds four choices in this order, each with the
            // enum's integer as Value and the prefix plus member name as EnumStringId.
            AvailableHourAllocation = new List<EnumValue>();
            AvailableHourAllocation.Add(new EnumValue() { Value = (int)HourAllocation.AuxiliaryPowerSupply, EnumStringId = (HourAllocationStr + HourAllocation.AuxiliaryPowerSupply.ToString()) });
            AvailableHourAllocation.Add(new EnumValue() { Value = (int)HourAllocation.Currents, EnumStringId = (HourAllocationStr + HourAllocation.Currents.ToString()) });
            AvailableHourAllocation.Add(new EnumValue() { Value = (int)HourAllocation.PhaseToPhaseVoltage, EnumStringId = (HourAllocationStr + HourAllocation.PhaseToPhaseVoltage.ToString()) });
            AvailableHourAllocation.Add(new EnumValue() { Value = (int)HourAllocation.InPt, EnumStringId = (HourAllocationStr + HourAllocation.InPt.ToString()) });

        }

        #endregion


        public override void InitializeValidation()
        {
            base.InitializeValidation();

            // Only the threshold is checked, with the bounds also passed as "0" and "9999";
            // HoursMeterAllocation gets no rule here.
            ValidationManager.SetRuleFor<int>(() => HourMeterTriggerThreshold, new RangeValidator<int>(0, 9999), "DirisDeviceHourMeterThresholdRangeValidation", new List<string>() { 0.ToString(), 9999.ToString() });

        }


    }


}
