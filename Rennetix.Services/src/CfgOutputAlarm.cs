/*
 * Models one output alarm setting together with the option lists offered for it. The constructor
 * fills four lists of EnumValue entries. Each entry pairs an enum's integer value with a string id
 * built from a prefix constant and the enum member name. Setting OutputAllocation rebuilds the
 * threshold unit and relay state lists to suit the chosen allocation, and both threshold lists
 * then share one instance. Validation rules live in a ValidationManager that stays null until
 * InitializeValidation is called. Subclasses override that method and the allocation list to add
 * rules or narrow the choices.
 */
using Ixvetia.Validation;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CfgOutputAlarm
    {
        #region Constructor+Initialize
        /// <summary>
        /// The four Assign calls are virtual, so a subclass override runs here, before the subclass
        /// constructor body; an override cannot rely on anything the subclass constructor sets.
        /// UpdateAvailableUnits is not called here, so a new object offers the full unit and relay
        /// lists until OutputAllocation is assigned.
        /// </summary>
        public CfgOutputAlarm() :
            base()
        {
            AssignAvailableOutputAllocationTypes();
            AssignAvailableLowerThresholdUnits();
            AssignAvailableUpperThresholdUnits();
            AssignAvailableRelayStates();
        }

        /// <summary>
        /// Makes a fresh manager on each call, so rules set on the earlier manager are no longer
        /// reachable through this property. Overrides call this first and then register their own
        /// rules.
        /// </summary>
        public virtual void InitializeValidation()
        {
            ValidationManager = new ValidationManager();
        }

        /// <summary>
        /// Builds the full choice list of 26 allocations in the order they are added. Each id reads
        /// like OutputAllocationType_SumS. Subclasses may override this to offer fewer.
        /// </summary>
        public virtual void AssignAvailableOutputAllocationTypes()
        {
            AvailableOutputAllocationTypes = new List<EnumValue>();
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.Cd_t, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.Cd_t.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.Command, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.Command.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.F, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.F.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.Hour, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.Hour.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.I, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.I.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.In, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.In.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.SumPFC, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.SumPFC.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.SumPFL, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.SumPFL.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.SumPNegative, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.SumPNegative.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.SumPPositive, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.SumPPositive.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.SumPPredicted, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.SumPPredicted.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.SumQNegative, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.SumQNegative.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.SumQPositive, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.SumQPositive.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.SumQPredicted, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.SumQPredicted.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.SumS, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.SumS.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.SumSPredicted, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.SumSPredicted.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.T1, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.T1.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.T2, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.T2.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.T3, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.T3.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.TInternal, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.TInternal.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.Thd3I, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.Thd3I.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.Thd3U, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.Thd3U.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.Thd3V, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.Thd3V.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.ThdIn, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.ThdIn.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.U, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.U.ToString() });
            AvailableOutputAllocationTypes.Add(new EnumValue { Value = (int)OutputAllocationType.V, EnumStringId = OutputAllocationTypeStr + OutputAllocationType.V.ToString() });
        }

        /// <summary>
        /// Blank, k and M are all offered until an allocation is set; UpdateAvailableUnits later
        /// narrows this list.
        /// </summary>
        public virtual void AssignAvailableLowerThresholdUnits()
        {
            AvailableLowerThresholdUnits = new List<EnumValue>();
            AvailableLowerThresholdUnits.Add(new EnumValue { Value = (int)UnitThreshold.Blank, EnumStringId = UnitThresholdStr + UnitThreshold.Blank.ToString() });
            AvailableLowerThresholdUnits.Add(new EnumValue { Value = (int)UnitThreshold.k, EnumStringId = UnitThresholdStr + UnitThreshold.k.ToString() });
            AvailableLowerThresholdUnits.Add(new EnumValue { Value = (int)UnitThreshold.M, EnumStringId = UnitThresholdStr + UnitThreshold.M.ToString() });
        }

        /// <summary>
        /// Offers the same three units as the lower list, but as a separate instance until
        /// OutputAllocation is set.
        /// </summary>
        public virtual void AssignAvailableUpperThresholdUnits()
        {
            AvailableUpperThresholdUnits = new List<EnumValue>();
            AvailableUpperThresholdUnits.Add(new EnumValue { Value = (int)UnitThreshold.Blank, EnumStringId = UnitThresholdStr + UnitThreshold.Blank.ToString() });
            AvailableUpperThresholdUnits.Add(new EnumValue { Value = (int)UnitThreshold.k, EnumStringId = UnitThresholdStr + UnitThreshold.k.ToString() });
            AvailableUpperThresholdUnits.Add(new EnumValue { Value = (int)UnitThreshold.M, EnumStringId = UnitThresholdStr + UnitThreshold.M.ToString() });
        }

        /// <summary>
        /// Holds Open and Close, giving the ids RelayState_Open and RelayState_Close.
        /// </summary>
        public virtual void AssignAvailableRelayStates()
        {
            AvailableRelayStates = new List<EnumValue>();
            AvailableRelayStates.Add(new EnumValue { Value = (int)RelayState.Open, EnumStringId = RelayStateStr + RelayState.Open.ToString() });
            AvailableRelayStates.Add(new EnumValue { Value = (int)RelayState.Close, EnumStringId = RelayStateStr + RelayState.Close.ToString() });
        }
        #endregion

        #region Properties
        /// <summary>
        /// Null until InitializeValidation runs; it is not a DataMember, so it is not carried
        /// through serialization.
        /// </summary>
        public ValidationManager ValidationManager { get; set; }
        #endregion

        #region Validable Properties
        /// <summary>
        /// Backing field so the setter can trigger the list rebuild; writing the field directly
        /// skips that rebuild.
        /// </summary>
        private OutputAllocationType outputAllocation;
        [DataMember]
        public OutputAllocationType OutputAllocation
        {
            get { return this.outputAllocation; }
            // Every assignment, even of the same value, replaces the unit and relay lists.
            // LowerThresholdUnit, UpperThresholdUnit and RelayStatus keep their values. Under
            // DataContractSerializer's default alphabetical member order, this member is read
            // after the Available lists, so on deserialization the rebuilt lists replace the
            // stored ones.
            set { this.outputAllocation = value; UpdateAvailableUnits(value); }
        }
        /// <summary>
        /// Serialized as well, so a deserializer that skips constructors fills it only from the
        /// data.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableOutputAllocationTypes { get; set; }

        /// <summary>
        /// Numeric part of the lower limit; LowerThresholdUnit holds the chosen scale from
        /// AvailableLowerThresholdUnits.
        /// </summary>
        [DataMember]
        public double LowerThresholdValue { get; set; }
        [DataMember]
        public UnitThreshold LowerThresholdUnit { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableLowerThresholdUnits { get; set; }

        /// <summary>
        /// Paired with UpperThresholdUnit in the same way as the lower threshold pair.
        /// </summary>
        [DataMember]
        public double UpperThresholdValue { get; set; }
        [DataMember]
        public UnitThreshold UpperThresholdUnit { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableUpperThresholdUnits { get; set; }

        /// <summary>
        /// No range check here; the A40v2, A40v3 and A60 subclasses add a 0 to 99 rule in
        /// InitializeValidation.
        /// </summary>
        [DataMember]
        public int Hysteresis { get; set; }
        [DataMember]
        public int SpecifiedTime { get; set; }
        /// <summary>
        /// The chosen relay state; AvailableRelayStates holds only Open when the allocation is
        /// Cd_t.
        /// </summary>
        [DataMember]
        public RelayState RelayStatus { get; set; }
        [DataMember]
        public IList<EnumValue> AvailableRelayStates { get; set; }
        #endregion

        #region Functions
        void UpdateAvailableUnits(OutputAllocationType allocation)
        {
            // enums becomes the unit list shared by both thresholds; boolEnums becomes the relay
            // list.
            IList<EnumValue> enums = new List<EnumValue>();
            IList<EnumValue> boolEnums = new List<EnumValue>();

            #region Available Units
            // k only 
            if (allocation == OutputAllocationType.I ||
                allocation == OutputAllocationType.I1 ||
                allocation == OutputAllocationType.I2 ||
                allocation == OutputAllocationType.I3 ||
                allocation == OutputAllocationType.In ||
                allocation == OutputAllocationType.U ||
                allocation == OutputAllocationType.U12 ||
                allocation == OutputAllocationType.U23 ||
                allocation == OutputAllocationType.U31 ||
                allocation == OutputAllocationType.V1 ||
                allocation == OutputAllocationType.V2 ||
                allocation == OutputAllocationType.V3 ||
                allocation == OutputAllocationType.V ||
                allocation == OutputAllocationType.ImpulseCounter1 ||
                allocation == OutputAllocationType.ImpluseCounter2 ||
                allocation == OutputAllocationType.ImpluseCounter3 ||
                allocation == OutputAllocationType.ImpluseCounter4 ||
                allocation == OutputAllocationType.ImpluseCounter5 ||
                allocation == OutputAllocationType.ImpluseCounter6)
            {
                // This group gets Blank plus k; M is left out.
                enums.Add(new EnumValue { Value = (int)UnitThreshold.Blank, EnumStringId = UnitThresholdStr + UnitThreshold.Blank.ToString() });
                enums.Add(new EnumValue { Value = (int)UnitThreshold.k, EnumStringId = UnitThresholdStr + UnitThreshold.k.ToString() });
                // k and M
            }
            else if (allocation == OutputAllocationType.SumP ||
                allocation == OutputAllocationType.SumPPositive ||
                allocation == OutputAllocationType.SumPNegative ||
                allocation == OutputAllocationType.SumQ ||
                allocation == OutputAllocationType.SumQPositive ||
                allocation == OutputAllocationType.SumQNegative ||
                allocation == OutputAllocationType.SumS ||
                allocation == OutputAllocationType.SumPPredicted ||
                allocation == OutputAllocationType.SumQPredicted ||
                allocation == OutputAllocationType.SumSPredicted)
            {
                // This group gets k and M but no Blank entry.
                enums.Add(new EnumValue { Value = (int)UnitThreshold.k, EnumStringId = UnitThresholdStr + UnitThreshold.k.ToString() });
                enums.Add(new EnumValue { Value = (int)UnitThreshold.M, EnumStringId = UnitThresholdStr + UnitThreshold.M.ToString() });
                // Blank
            }
            else
            {
                // Any allocation not named above, such as F, Hour or Thd3I, gets only Blank.
                enums.Add(new EnumValue { Value = (int)UnitThreshold.Blank, EnumStringId = UnitThresholdStr + UnitThreshold.Blank.ToString() });
            }
            #endregion

            #region Available RelayStates
            // Only Cd_t narrows the relay choices; every other allocation keeps both states.
            if (allocation == OutputAllocationType.Cd_t)
            {
                boolEnums.Add(new EnumValue { Value = (int)RelayState.Open, EnumStringId = RelayStateStr + RelayState.Open.ToString() });
            }
            else
            {
                boolEnums.Add(new EnumValue { Value = (int)RelayState.Open, EnumStringId = RelayStateStr + RelayState.Open.ToString() });
                boolEnums.Add(new EnumValue { Value = (int)RelayState.Close, EnumStringId = RelayStateStr + RelayState.Close.ToString() });
            }
            #endregion

            // Lower and upper receive the same list object, so a later change made through one is
            // seen through the other.
            AvailableLowerThresholdUnits = enums;
            AvailableUpperThresholdUnits = enums;
            // New lists are made on each call, so references taken earlier keep the previous
            // choices.
            AvailableRelayStates = boolEnums;
        }
        #endregion

        #region Strings
        /// <summary>
        /// Prefixes joined with enum member names to form each EnumStringId; changing one changes
        /// every id built from it.
        /// </summary>
        protected const string OutputAllocationTypeStr = "OutputAllocationType_";
        protected const string UnitThresholdStr = "UnitThreshold_";
        protected const string RelayStateStr = "RelayState_";
        #endregion
    }
}
