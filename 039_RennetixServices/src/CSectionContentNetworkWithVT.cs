/*
 * Extends the base network settings with voltage transformer and neutral current transformer
 * values, and offers seven network types. InitializeValidation starts over with a new
 * ValidationManager, then registers three range rules: for the inherited CTPrimary, for
 * NeutralCTPrimary, and for VoltageTransformerPrimary. Each lower bound is the matching
 * secondary's integer value at that moment. Subclasses that add rules must call this override
 * before adding their own.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using Ixvetia.Validation;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentNetworkWithVT : CSectionContentNetwork
    {
        #region Members

        /// <summary>
        /// Backing fields for the serialized properties below. NeutralCTPresent uses the VTPresent
        /// enum type, and the setters perform no validation.
        /// </summary>
        private VTPresent voltageTransformerPresent;
        private VTSecondary voltageTransformerSecondary;
        private Int32 voltageTransformerPrimary;
        private VTPresent neutralCTPresent;
        private Int32 neutralCTPrimary;
        private CTSecondary neutralCTSecondary;

        #endregion

        #region Functions

        /// <summary>
        /// Adds no steps to the base constructor.
        /// </summary>
        public CSectionContentNetworkWithVT()
            : base()
        {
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

        #endregion

        #region Methods

        /// <summary>
        /// Does not call the base InitializeValidation, so only the three rules below are
        /// registered.
        /// </summary>
        public override void InitializeValidation()
        {
            // Assigning a new manager discards every rule set earlier on this object, including
            // rules from an earlier call to this method.
            ValidationManager = new ValidationManager();
            // The lower bound is the inherited CTSecondary cast to Int32 when this runs, and the
            // upper bound is 10000. For example, an underlying value of 1 gives the range 1 to
            // 10000 and the arguments "1" and "10000". A later change to CTSecondary does not move
            // this bound.
            ValidationManager.SetRuleFor(() => CTPrimary, new RangeValidator<Int32>((Int32)CTSecondary, 10000), "DirisDeviceCTPrimaryRangeValidation", new List<String>
            {
                ((Int32)CTSecondary).ToString(),
                10000.ToString()
            });

            // Same pattern for the neutral CT, using NeutralCTSecondary's integer value and 10000.
            // The message key is shared with the rule above.
            ValidationManager.SetRuleFor(() => NeutralCTPrimary, new RangeValidator<Int32>((Int32)NeutralCTSecondary, 10000), "DirisDeviceCTPrimaryRangeValidation", new List<String>
            {
                ((Int32)NeutralCTSecondary).ToString(),
                10000.ToString()
            });

            // The lower bound is VoltageTransformerSecondary's integer value, and the upper bound
            // is 500000. Both are fixed when this line runs.
            ValidationManager.SetRuleFor(() => VoltageTransformerPrimary, new RangeValidator<Int32>((Int32)VoltageTransformerSecondary, 500000), "DirisDeviceVoltageTransformerPrimaryRangeValidation", new List<String>
            {
                ((Int32)VoltageTransformerSecondary).ToString(),
                500000.ToString()
            });
        }

        /// <summary>
        /// Replaces AvailableNetworks with seven entries, from OneBL to FourNBL in this order. Each
        /// id is formed from the NWType prefix and the member name.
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
