/*
 * Holds the network section settings for one device variant. On top of what
 * CSectionContentNetworkWithVT carries, it stores a nominal voltage, an hour-meter allocation, an
 * hour-meter trigger threshold and the list of allocation choices offered for selection. The
 * constructor fills that choice list. InitializeValidation lets the base register its rules first,
 * then adds integer range rules for the voltage and the threshold. Every member marked DataMember,
 * the choice list included, is part of the serialized contract.
 */
namespace Rennetix.Services
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Ixvetia.Validation;
    using Rennetix.Services.Setup;
    using Ixvetia.Common.Misc.Extensions;

    [DataContract]
    public class CSectionContentNetworkA60 : CSectionContentNetworkWithVT
    {
        #region Fields
        /// <summary>
        /// Prefix joined with an HourAllocation member name to form each choice's string id, e.g.
        /// "HourAllocation_Currents".
        /// </summary>
        protected const string HourAllocationStr = "HourAllocation_";
        private int nominalVoltage;
        private HourAllocation hoursMeterAllocation;
        private Int32 hourMeterThreshold;
        private IList<EnumValue> availableHourAllocation; 
#endregion

        #region Properties
        [DataMember]
        public int NominalVoltage
        {
            get
            {
                return nominalVoltage;
            }
            set
            {
                nominalVoltage = value;
            }
        }

        [DataMember]
        public HourAllocation HoursMeterAllocation
        {
            get
            {
                return hoursMeterAllocation;
            }
            set
            {
                hoursMeterAllocation = value;
            }
        }
        [DataMember]
        public Int32 HourMeterTriggerThreshold
        {
            get
            {
                return hourMeterThreshold;
            }
            set
            {
                hourMeterThreshold = value;
            }
        }

        [DataMember]
        public IList<EnumValue> AvailableHourAllocation
        {
            get
            {
                return availableHourAllocation;
            }
            set
            {
                availableHourAllocation = value;
            }
        }

        #endregion

        #region Constructor
        public CSectionContentNetworkA60()
        {
            // Runs on each construction, so the choice list is already populated when a new
            // instance is returned.
            AssignAvailableHourAllocation();
        }
        
        #endregion

        #region Methods
        public override void InitializeValidation()
        {
            // Set rule for nominal voltage
            base.InitializeValidation();
            // The bounds 100 and 600 go to the validator and again, as strings, into the argument
            // list that travels with the message key, so a changed limit must be changed in both
            // places.
            ValidationManager.SetRuleFor<int>(() => NominalVoltage, new RangeValidator<int>(100, 600), 
                "DirisDeviceNominalVoltageRangeValidation", new List<string>() { 100.ToString(), 600.ToString() });

            // Same pattern for the trigger threshold, bounded by 0 and 9999.
            ValidationManager.SetRuleFor<int>(() => HourMeterTriggerThreshold, new RangeValidator<int>(0, 9999), 
                "DirisDeviceHourMeterThresholdRangeValidation", new List<string>() { 0.ToString(), 9999.ToString() });           
        }

        public void AssignAvailableHourAllocation()
        {            
            // A new list is assigned rather than the old one cleared, so a reference taken earlier
            // to the previous list keeps its old contents.
            AvailableHourAllocation = new List<EnumValue>();
            // Value is written literally, not cast from the enum, so the numbers 0 to 8 stay fixed
            // even if HourAllocation is reordered; the id here is
            // "HourAllocation_AuxiliaryPowerSupply".
            AvailableHourAllocation.Add(new EnumValue() { Value = 0, EnumStringId = HourAllocationStr + HourAllocation.AuxiliaryPowerSupply.ToString() });
            AvailableHourAllocation.Add(new EnumValue() { Value = 1, EnumStringId = HourAllocationStr + HourAllocation.Currents.ToString() });
            AvailableHourAllocation.Add(new EnumValue() { Value = 2, EnumStringId = HourAllocationStr + HourAllocation.PhaseToPhaseVoltage.ToString() });
            AvailableHourAllocation.Add(new EnumValue() { Value = 3, EnumStringId = HourAllocationStr + HourAllocation.E1.ToString() });
            AvailableHourAllocation.Add(new EnumValue() { Value = 4, EnumStringId = HourAllocationStr + HourAllocation.E2.ToString() });
            AvailableHourAllocation.Add(new EnumValue() { Value = 5, EnumStringId = HourAllocationStr + HourAllocation.E3.ToString() });
            AvailableHourAllocation.Add(new EnumValue() { Value = 6, EnumStringId = HourAllocationStr + HourAllocation.E4.ToString() });
            AvailableHourAllocation.Add(new EnumValue() { Value = 7, EnumStringId = HourAllocationStr + HourAllocation.E5.ToString() });
            AvailableHourAllocation.Add(new EnumValue() { Value = 8, EnumStringId = HourAllocationStr + HourAllocation.E6.ToString() });
        }       
        #endregion
    }
}
