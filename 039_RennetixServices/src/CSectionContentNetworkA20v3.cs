/*
 * Network settings with an hour meter: the quantity it follows, a trigger threshold, and the
 * quantities a user may pick. It derives directly from CSectionContentNetwork. The constructor
 * builds the three-entry choice list once the base constructor has run. InitializeValidation
 * appends a threshold rule after the base rules.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentNetworkA20v3 : CSectionContentNetwork
    {
        #region Members

        /// <summary>
        /// Prefix for the text ids of the hour allocation choices, for example
        /// "HourAllocation_AuxiliaryPowerSupply".
        /// </summary>
        protected const string HourAllocationStr = "HourAllocation_";

        private HourAllocation hoursMeterAllocation;
        private Int32 hourMeterTriggerThreshold;
        private IList<EnumValue> availableHourAllocation;

        #endregion

        #region Functions

        /// <summary>
        /// Runs after base construction, so AvailableHourAllocation is filled before any caller
        /// sees the object.
        /// </summary>
        public CSectionContentNetworkA20v3()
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
        /// Each call builds a fresh three-entry list. It holds AuxiliaryPowerSupply, Currents and
        /// PhaseToPhaseVoltage, in that order, each with its integer value and prefixed id.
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
                }
            };
        }

        public override void InitializeValidation()
        {
            // Calls the base override first so its rules stay in place. The threshold rule is then
            // registered on the same ValidationManager.
            base.InitializeValidation();

            // Limits the threshold to the bounds 0 and 9999. The bounds are also sent as strings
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
