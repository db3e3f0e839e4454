/*
 * Holds a list of output alarm settings as one configuration section, and defines each alarm's
 * settings together with the option lists a caller can choose from. CSectionContentOutputAlarms
 * only carries the OutputAlarms list and reports an empty value and unit, so its text form is
 * empty. Each CfgOutputAlarm fills its option lists in the constructor. Assigning OutputAllocation
 * then rebuilds the lower and upper threshold unit lists and the relay state list to suit that
 * allocation. The validation manager is not created by the constructor and stays null until
 * InitializeValidation is called.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Validation;
using System.Linq.Expressions;
using Ixvetia.Common.Misc.Extensions;

namespace Rennetix.Services
{
    /// <summary>
    /// A configuration section whose content is a list of alarms. The only member this class marks
    /// for serialization is OutputAlarms, and the string members it overrides give empty results.
    /// </summary>
    [DataContract]
    public class CSectionContentOutputAlarms : CCfgSectionContentBase
        , ICfgSectionOutputAlarms
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CSectionContentOutputAlarms()
        {
            // Starts with an empty list rather than null, so callers can add alarms right after
            // construction. The public setter still lets a caller replace the list with any value,
            // including null.
            OutputAlarms = new List<CfgOutputAlarm>();
        }

        /// <summary>
        /// Alarm list
        /// </summary>
        [DataMember]
        public List<CfgOutputAlarm> OutputAlarms
        {
            get;
            set;
        }

        /// <summary>
        /// Overrides base class property <see cref="CCfgSectionContentBase.Value"/>
        /// </summary>
        public override string Value
        {
            get
            {
                string value = string.Empty;

                // Calling ToString with a format provider on a string returns that same string, so
                // this yields an empty string and no alarm data is turned into text.
                return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Overrides base class property <see cref="CCfgSectionContentBase.DefaultUnit"/>
        /// </summary>
        public override string DefaultUnit
        {
            // Returns an empty unit, matching the empty Value.
            get { return string.Empty; }
        }

        /// <summary>
        /// Overrides baseclass method <see cref="CCfgSectionContentBase.ToFormattedString(string, IFormatProvider)"/>
        /// </summary>
        /// <param name="format">Ignored</param>
        /// <param name="provider">Ignored</param>
        /// <returns>A string</returns>
        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            // The result is whatever Value returns, here an empty string, no matter which format
            // or provider is passed.
            return Value;
        }
    }




    /// <summary>
    /// One output alarm. It holds the selected allocation, a lower and an upper threshold each with
    /// a unit prefix, hysteresis, a time and a relay state, plus the option lists for the
    /// allocation, the units and the relay state.
    /// </summary>
    [DataContract]
    public class CfgOutputAlarm
    {
        /// <summary>
        /// Each prefix is joined with an enum member name to build an option's EnumStringId. For
        /// example, OutputAllocationTypeStr plus Cd_t gives OutputAllocationType_Cd_t. Changing a
        /// prefix changes every string ID built from it below.
        /// </summary>
        protected const string OutputAllocationTypeStr="OutputAllocationType_";
        protected const string UnitThresholdStr="UnitThreshold_";
        protected const string RelayStateStr = "RelayState_";

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public CfgOutputAlarm()
        {
            // Each list is filled by a virtual method. A derived class's override therefore runs
            // here, before the derived constructor's own body, and cannot rely on fields that body
            // sets. The unit lists hold Blank, k and M until OutputAllocation is assigned.
            AssignAvailableOutputAllocationTypes();
            AssignAvailableLowerThresholdUnits();
            AssignAvailableUpperThresholdUnits();
            AssignAvailableRelayStates();
        }

		#endregion

		#region ICfgOutput

		/// <summary>
		/// Replaces any existing ValidationManager with a new one. Nothing in this class calls it,
		/// so ValidationManager stays null until a caller does.
		/// </summary>
		public virtual void InitializeValidation()
        {
            //Validation
            ValidationManager = new ValidationManager();
        }

        #endregion

        #region Virtual methods

        public virtual void AssignAvailableOutputAllocationTypes()
        {
            // Offers a fixed set of allocation types. Each entry keeps the enum value as an int
            // and a string ID made from the prefix and the member name. This list is not touched
            // when OutputAllocation is set.
            AvailableOutputAllocationTypes = new List<EnumValue>()
            { 
                    new EnumValue(){Value = (int)OutputAllocationType.Cd_t,EnumStringId= OutputAllocationTypeStr +  OutputAllocationType.Cd_t.ToString()},
                    new EnumValue(){Value = (int)OutputAllocationType.Command,EnumStringId= OutputAllocationTypeStr +  OutputAllocationType.Command.ToString()},
                    new EnumValue(){Value = (int)OutputAllocationType.F,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.F.ToString()},
                    new EnumValue(){Value = (int)OutputAllocationType.Hour,EnumStringId= OutputAllocationTypeStr +  OutputAllocationType.Hour.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.I,EnumStringId= OutputAllocationTypeStr +  OutputAllocationType.I.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.In,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.In.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.SumPFC,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.SumPFC.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.SumPFL,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.SumPFL.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.SumPNegative,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.SumPNegative.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.SumPPositive,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.SumPPositive.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.SumPPredicted,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.SumPPredicted.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.SumQNegative,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.SumQNegative.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.SumQPositive,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.SumQPositive.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.SumQPredicted,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.SumQPredicted.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.SumS,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.SumS.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.SumSPredicted,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.SumSPredicted.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.T1,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.T1.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.T2,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.T2.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.T3,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.T3.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.TInternal,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.TInternal.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.Thd3I,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.Thd3I.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.Thd3U,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.Thd3U.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.Thd3V,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.Thd3V.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.ThdIn,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.ThdIn.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.U,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.U.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.V,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.V.ToString()}                                      
            };
        }

        public virtual void AssignAvailableLowerThresholdUnits()
        {
            // Starting units for the lower threshold are all three of Blank, k and M. Setting
            // OutputAllocation replaces this list with one chosen for that allocation.
            AvailableLowerThresholdUnits = new List<EnumValue>()
            { 
                    new EnumValue(){Value=(int)UnitThreshold.Blank,EnumStringId= UnitThresholdStr+ UnitThreshold.Blank.ToString()},
                    new EnumValue(){Value=(int)UnitThreshold.k,EnumStringId= UnitThresholdStr+ UnitThreshold.k.ToString()},
                    new EnumValue(){Value=(int)UnitThreshold.M,EnumStringId= UnitThresholdStr+ UnitThreshold.M.ToString()}
            };
        }

        public virtual void AssignAvailableUpperThresholdUnits()
        {
            // Offers the same three units as the lower list, but in a separate list instance.
            // After OutputAllocation is set, both properties share one instance.
            AvailableUpperThresholdUnits = new List<EnumValue>()
            {
                    new EnumValue(){Value=(int)UnitThreshold.Blank,EnumStringId= UnitThresholdStr+ UnitThreshold.Blank.ToString()},
                    new EnumValue(){Value=(int) UnitThreshold.k,EnumStringId= UnitThresholdStr+ UnitThreshold.k.ToString()},
                    new EnumValue(){Value=(int) UnitThreshold.M,EnumStringId= UnitThresholdStr+ UnitThreshold.M.ToString()}
            };
        }

        public virtual void AssignAvailableRelayStates()
        {
            // Both relay states are offered at first. The Cd_t allocation later narrows this to
            // Open alone.
            AvailableRelayStates = new List<EnumValue>()
            {
                   new EnumValue(){Value=(int) RelayState.Open, EnumStringId= RelayStateStr + RelayState.Open.ToString()},
                   new EnumValue(){Value=(int) RelayState.Close, EnumStringId= RelayStateStr + RelayState.Close.ToString()}
            };
        }

        #endregion

		#region Properties

        /// <summary>
        /// The validation manager
        /// </summary>
        public ValidationManager ValidationManager { get; set; }

        /// <summary>
        /// The setter stores the value and then rebuilds the unit and relay state lists, so those
        /// lists follow the latest allocation. It does not change LowerThresholdUnit,
        /// UpperThresholdUnit or RelayStatus, so a choice made earlier is kept even when its option
        /// is no longer listed.
        /// </summary>
        [DataMember]
        public OutputAllocationType OutputAllocation
        {
            get { return outputAllocation; }
            set
            {
                outputAllocation = value;
                UpdateAvailableUnits(value);
            }
        }

        /// <summary>
        /// Options for OutputAllocation. It is filled once in the constructor and left alone by the
        /// OutputAllocation setter.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableOutputAllocationTypes { get; set; }

        [DataMember]
        public double LowerThresholdValue { get; set; }

        /// <summary>
        /// The setter takes any UnitThreshold value. It is not checked against
        /// AvailableLowerThresholdUnits.
        /// </summary>
        [DataMember]
        public UnitThreshold LowerThresholdUnit { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableLowerThresholdUnits { get; set; }

        [DataMember]
        public double UpperThresholdValue { get; set; }

        /// <summary>
        /// Like the lower unit, any UnitThreshold value is accepted here, whatever
        /// AvailableUpperThresholdUnits currently lists.
        /// </summary>
        [DataMember]
        public UnitThreshold UpperThresholdUnit { get; set; }

        [DataMember]
        public IList<EnumValue> AvailableUpperThresholdUnits { get; set; }

        /// <summary>
        /// Stored as a plain int, with no range check in this class.
        /// </summary>
        [DataMember]
        public int Hysteresis { get; set; }

        [DataMember]
        public int SpecifiedTime { get; set; }

        /// <summary>
        /// Any RelayState is accepted. AvailableRelayStates lists the options but is not enforced
        /// here.
        /// </summary>
        [DataMember]
        public RelayState RelayStatus { get; set; }

        /// <summary>
        /// Replaced with a new list each time OutputAllocation is set.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableRelayStates { get; set; }

        #endregion

        #region Private methods

        /// <summary>
        /// Picks unit prefixes by allocation group, and relay states by whether the allocation is
        /// Cd_t. It builds fresh lists on each call, so lists that callers obtained earlier keep
        /// their old contents.
        /// </summary>
        private void UpdateAvailableUnits(OutputAllocationType allocation)
        {
            #region Init

            // New lists are made on each call. The unit list will be shared by both threshold
            // properties.
            IList<EnumValue> availableUnits = new List<EnumValue>();
            IList<EnumValue> availableStates = new List<EnumValue>();

            #endregion

            #region Thresholds Units

            // Allocations in this group get Blank and k. For example, U gives Blank and k, SumS in
            // the next group gives k and M, and Hour, which is in neither group, gets Blank alone.
            if (allocation.Equals(OutputAllocationType.I)
                 || allocation.Equals(OutputAllocationType.I1)
                 || allocation.Equals(OutputAllocationType.I2)
                 || allocation.Equals(OutputAllocationType.I3)
                 || allocation.Equals(OutputAllocationType.In)
                 || allocation.Equals(OutputAllocationType.U)
                 || allocation.Equals(OutputAllocationType.U12)
                 || allocation.Equals(OutputAllocationType.U23)
                 || allocation.Equals(OutputAllocationType.U31)
                 || allocation.Equals(OutputAllocationType.V1)
                 || allocation.Equals(OutputAllocationType.V2)
                 || allocation.Equals(OutputAllocationType.V3)
                 || allocation.Equals(OutputAllocationType.V)
                 || allocation.Equals(OutputAllocationType.ImpulseCounter1)
                 || allocation.Equals(OutputAllocationType.ImpluseCounter2)
                 || allocation.Equals(OutputAllocationType.ImpluseCounter3)
                 || allocation.Equals(OutputAllocationType.ImpluseCounter4)
                 || allocation.Equals(OutputAllocationType.ImpluseCounter5)
                 || allocation.Equals(OutputAllocationType.ImpluseCounter6))
            {
                availableUnits.Add(new EnumValue() { Value = (int)UnitThreshold.Blank, EnumStringId = UnitThresholdStr + UnitThreshold.Blank.ToString() });
                availableUnits.Add(new EnumValue() { Value = (int)UnitThreshold.k, EnumStringId = UnitThresholdStr + UnitThreshold.k.ToString() });
            }
            else if (allocation.Equals(OutputAllocationType.SumP)
                 || allocation.Equals(OutputAllocationType.SumPPositive)
                 || allocation.Equals(OutputAllocationType.SumPNegative)
                 || allocation.Equals(OutputAllocationType.SumQ)
                 || allocation.Equals(OutputAllocationType.SumQPositive)
                 || allocation.Equals(OutputAllocationType.SumQNegative)
                 || allocation.Equals(OutputAllocationType.SumS)
                 || allocation.Equals(OutputAllocationType.SumPPredicted)
                 || allocation.Equals(OutputAllocationType.SumQPredicted)
                 || allocation.Equals(OutputAllocationType.SumSPredicted))
            {
                // The summed allocations offer k and M but not Blank.
                availableUnits.Add(new EnumValue() { Value = (int)UnitThreshold.k, EnumStringId = UnitThresholdStr + UnitThreshold.k.ToString() });
                availableUnits.Add(new EnumValue() { Value = (int)UnitThreshold.M, EnumStringId = UnitThresholdStr + UnitThreshold.M.ToString() });
            }
            else
            {
                // Every allocation outside both groups, such as Cd_t or Hour, can use only Blank.
                availableUnits.Add(new EnumValue() { Value = (int)UnitThreshold.Blank, EnumStringId = UnitThresholdStr + UnitThreshold.Blank.ToString() });
            }


            // Both properties get the same instance, so adding or removing an item through one
            // also changes the other.
            AvailableLowerThresholdUnits = availableUnits;
            AvailableUpperThresholdUnits = availableUnits;

            #endregion

            #region Relay Status
            // Cd_t allows only Open. Every other allocation allows Open and Close.
            if (allocation.Equals(OutputAllocationType.Cd_t))
            {
                availableStates.Add(new EnumValue() { Value = (int)RelayState.Open, EnumStringId = RelayStateStr + RelayState.Open.ToString() });
            }
            else
            {
                availableStates.Add(new EnumValue() { Value = (int)RelayState.Open, EnumStringId = RelayStateStr + RelayState.Open.ToString() });
                availableStates.Add(new EnumValue() { Value = (int)RelayState.Close, EnumStringId = RelayStateStr + RelayState.Close.ToString() });
            }
            // Assigned after the unit lists, so on return all three option lists match the new
            // allocation.
            AvailableRelayStates = availableStates;
            #endregion
        }

        #endregion

        #region Private data members

        /// <summary>
        /// Backing field for OutputAllocation. Writing it directly would skip the list rebuild that
        /// the setter performs.
        /// </summary>
        private OutputAllocationType outputAllocation;

        #endregion
    }



}
