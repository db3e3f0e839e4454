/*
 * Retrofit network settings that hold voltage transformer and neutral current transformer values,
 * an hour meter configuration, and seven network types. The constructor fills the nine hour
 * allocation choices after the base constructor has run. InitializeValidation first adds the base
 * rules. It then adds three range rules: a fixed one for the hour meter threshold, and two whose
 * lower bound is the integer value of a secondary setting, read when the rule is built. Because
 * those bounds are read only at that moment, changing a secondary later does not move its rule
 * until InitializeValidation runs again.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using Ixvetia.Validation;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentNetworkA40R : CSectionContentNetworkRetrofit
    {
        #region Members

        /// <summary>
        /// Prefix for the text ids of the hour allocation choices.
        /// </summary>
        protected const string HourAllocationStr = "HourAllocation_";

        /// <summary>
        /// Backing fields for the serialized properties below. NeutralCTPresent reuses the
        /// VTPresent enum type, and the setters apply no checks.
        /// </summary>
        private VTPresent voltageTransformerPresent;
        private VTSecondary voltageTransformerSecondary;
        private Int32 voltageTransformerPrimary;
        private VTPresent neutralCTPresent;
        private Int32 neutralCTPrimary;
        private CTSecondary neutralCTSecondary;
        private HourAllocation hoursMeterAllocation;
        private Int32 hourMeterTriggerThreshold;
        private IList<EnumValue> availableHourAllocation;

        #endregion

        #region Functions

        /// <summary>
        /// Fills AvailableHourAllocation once base construction is done. AvailableNetworks is not
        /// set here.
        /// </summary>
        public CSectionContentNetworkA40R()
            : base()
        {
            AssignAvailableHourAllocation();
        }

        #endregion

        #region Properties

        [DataMember]
        public VTPresent VoltageTransformerPresent
        {
            get { return voltageTransformerPresent; }
            set { voltageTransformerPresent = value; }
        }

        [DataMember]
        public VTSecondary VoltageTransformerSecondary
        {
            get { return voltageTransformerSecondary; }
            set { voltageTransformerSecondary = value; }
        }

        [DataMember]
        public Int32 VoltageTransformerPrimary
        {
            get { return voltageTransformerPrimary; }
            set { voltageTransformerPrimary = value; }
        }

        [DataMember]
        public VTPresent NeutralCTPresent
        {
            get { return neutralCTPresent; }
            set { neutralCTPresent = value; }
        }

        [DataMember]
        public Int32 NeutralCTPrimary
        {
            get { return neutralCTPrimary; }
            set { neutralCTPrimary = value; }
        }

        [DataMember]
        public CTSecondary NeutralCTSecondary
        {
            get { return neutralCTSecondary; }
            set { neutralCTSecondary = value; }
        }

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
        /// Replaces the list with nine choices. The three shared ones come first, followed by E1 to
        /// E6. Each id is the prefix plus the member name, so E4 yields "HourAllocation_E4".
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

        /// <summary>
        /// The order is base rules first, then the threshold, neutral CT and voltage transformer
        /// rules.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();

            // Sets the threshold rule with the fixed bounds 0 and 9999, and sends them as strings
            // with the message key.
            ValidationManager.SetRuleFor(() => HourMeterTriggerThreshold, new RangeValidator<Int32>(0, 9999), "DirisDeviceHourMeterThresholdRangeValidation", new List<String>
            {
                0.ToString(),
                9999.ToString()
            });

            // The lower bound is NeutralCTSecondary cast to Int32 at this moment, and the upper
            // bound is 10000. For example, a secondary whose underlying value is 5 gives the range
            // 5 to 10000 and the message arguments "5" and "10000". Setting NeutralCTSecondary
            // after this call leaves the bound at its old value.
            ValidationManager.SetRuleFor(() => NeutralCTPrimary, new RangeValidator<Int32>((Int32)NeutralCTSecondary, 10000), "DirisDeviceCTPrimaryRangeValidation", new List<String>
            {
                ((Int32)NeutralCTSecondary).ToString(),
                10000.ToString()
            });

            // Works the same way with VoltageTransformerSecondary's integer value as the lower
            // bound and 500000 as the upper bound. The bound is fixed when this line runs.
            ValidationManager.SetRuleFor(() => VoltageTransformerPrimary, new RangeValidator<Int32>((Int32)VoltageTransformerSecondary, 500000), "DirisDeviceVoltageTransformerPrimaryRangeValidation", new List<String>
            {
                ((Int32)VoltageTransformerSecondary).ToString(),
                500000.ToString()
            });
        }

        /// <summary>
        /// Replaces AvailableNetworks with seven entries, from OneBL to FourNBL in that order. Each
        /// id is the NWType prefix followed by the member name.
        /// </summary>
        public override void AssignAvailableNetworks()
        {
            AvailableNetworks = new List<EnumValue>
            {
                        new EnumValue
                            {
                                Value = (int)NetworkType.OneBL,
                                EnumStringId = NWType + NetworkType.OneBL
                            },
                        new EnumValue
                            {
                                Value = (int)NetworkType.TwoBL,
                                EnumStringId = NWType + NetworkType.TwoBL
                            },
                        new EnumValue
                            {
                                Value = (int)NetworkType.TwoNBL,
                                EnumStringId = NWType + NetworkType.TwoNBL
                            },
                        new EnumValue
                            {
                                Value = (int)NetworkType.ThreeBL,
                                EnumStringId = NWType + NetworkType.ThreeBL
                            },
                        new EnumValue
                            {
                                Value = (int)NetworkType.ThreeNBL,
                                EnumStringId = NWType + NetworkType.ThreeNBL
                            },
                        new EnumValue
                            {
                                Value = (int)NetworkType.FourBL,
                                EnumStringId = NWType + NetworkType.FourBL
                            },
                        new EnumValue
                            {
                                Value = (int)NetworkType.FourNBL,
                                EnumStringId = NWType + NetworkType.FourNBL
                            }
                    };
        }

        #endregion
    }
}
