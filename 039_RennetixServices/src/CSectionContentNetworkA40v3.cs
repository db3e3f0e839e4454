/*
 * Adds an hour meter to the voltage and neutral transformer settings inherited from
 * CSectionContentNetworkWithVT. The constructor builds the nine hour allocation choices after the
 * base constructor has run. InitializeValidation relies on the base override to create a fresh
 * ValidationManager and register the CT, neutral CT and voltage transformer rules. It then adds
 * the threshold rule to that same manager. The network list and transformer fields come entirely
 * from the base type.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using Ixvetia.Validation;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentNetworkA40v3 : CSectionContentNetworkWithVT
    {
        #region Members

        /// <summary>
        /// Prefix for the text ids of the hour allocation choices.
        /// </summary>
        protected const string HourAllocationStr = "HourAllocation_";

        private HourAllocation hoursMeterAllocation;
        private Int32 hourMeterTriggerThreshold;
        private IList<EnumValue> availableHourAllocation;

        #endregion

        #region Functions

        /// <summary>
        /// Runs after base construction, so AvailableHourAllocation is set on every new instance.
        /// </summary>
        public CSectionContentNetworkA40v3()
            : base()
        {
            AssignAvailableHourAllocation();
        }

        #endregion

        #region Properties

        [DataMember]
        public HourAllocation HoursMeterAllocation
        {
            get { return hoursMeterAllocation; }
            set { hoursMeterAllocation = value; }
        }

        [DataMember]
        public Int32 HourMeterTriggerThreshold
        {
            get { return hourMeterTriggerThreshold; }
            set { hourMeterTriggerThreshold = value; }
        }

        [DataMember]
        public IList<EnumValue> AvailableHourAllocation
        {
            get { return availableHourAllocation; }
            set { availableHourAllocation = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Replaces the list with nine choices: AuxiliaryPowerSupply, Currents,
        /// PhaseToPhaseVoltage, then E1 to E6. Each id is the prefix plus the member name, such as
        /// "HourAllocation_E1".
        /// </summary>
        public void AssignAvailableHourAllocation()
        {
            AvailableHourAllocation = new List<EnumValue>
            {
                new EnumValue
                {
                    Value = (int) HourAllocation.AuxiliaryPowerSupply,
                    EnumStringId = HourAllocationStr + HourAllocation.AuxiliaryPowerSupply
                },
                new EnumValue
                {
                    Value = (int) HourAllocation.Currents,
                    EnumStringId = HourAllocationStr + HourAllocation.Currents
                },
                new EnumValue
                {
                    Value = (int) HourAllocation.PhaseToPhaseVoltage,
                    EnumStringId = HourAllocationStr + HourAllocation.PhaseToPhaseVoltage
                },
                new EnumValue
                {
                    Value = (int) HourAllocation.E1,
                    EnumStringId = HourAllocationStr + HourAllocation.E1
                },
                new EnumValue
                {
                    Value = (int) HourAllocation.E2,
                    EnumStringId = HourAllocationStr + HourAllocation.E2
                },
                new EnumValue
                {
                    Value = (int) HourAllocation.E3,
                    EnumStringId = HourAllocationStr + HourAllocation.E3
                }, 
                new EnumValue
                {
                    Value = (int) HourAllocation.E4,
                    EnumStringId = HourAllocationStr + HourAllocation.E4
                }, 
                new EnumValue
                {
                    Value = (int) HourAllocation.E5,
                    EnumStringId = HourAllocationStr + HourAllocation.E5
                }, 
                new EnumValue
                {
                    Value = (int) HourAllocation.E6,
                    EnumStringId = HourAllocationStr + HourAllocation.E6
                }
            };
        }

        public override void InitializeValidation()
        {
            // This call must come first. The base override assigns a new ValidationManager, so any
            // rule registered before it would be discarded.
            base.InitializeValidation();

            // Adds the threshold rule with the bounds 0 and 9999, passing those numbers as strings
            // with the message key.
            ValidationManager.SetRuleFor(() => HourMeterTriggerThreshold, new RangeValidator<Int32>(0, 9999), "DirisDeviceHourMeterThresholdRangeValidation", new List<String>
            {
                0.ToString(),
                9999.ToString()
            });
        }

        #endregion
    }
}
