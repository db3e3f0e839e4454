/*
 * Per-variant alarm output configuration types built on CSectionContentOutputAlarms and
 * CfgOutputAlarm. The section classes only give each variant its own data-contract type. Each
 * CfgOutputAlarm variant overrides AssignAvailableOutputAllocationTypes, which sets the allocation
 * choices, and InitializeValidation, which runs the base rules and then adds a 0-to-99 rule on
 * Hysteresis. A40v2 swaps in its own fixed list of choices, while A40v3 and A60 keep the base
 * list.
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
    /// Adds no members; it has its own data contract name, taken from the class name.
    /// </summary>
    [DataContract]
    public class CSectionContentOutputAlarmsA40v2 : CSectionContentOutputAlarms
    {
    }
    [DataContract]
    public class CSectionContentOutputAlarmsA40v3 : CSectionContentOutputAlarms
    {

    }
    [DataContract]
    public class CSectionContentOutputAlarmsA60 : CSectionContentOutputAlarms
    {

    }
    /// <summary>
    /// Variant whose allocation choices are fixed here instead of coming from the base.
    /// </summary>
    [DataContract]
    public class CfgOutputAlarmA40v2 : CfgOutputAlarm
    {
        public CfgOutputAlarmA40v2()
            : base()
        {

        }

        /// <summary>
        /// Overrides without calling the base, so the list holds only these nineteen allocation
        /// types. Each Value is the enum member cast to int, so the numbers follow
        /// OutputAllocationType, and each text id joins OutputAllocationTypeStr with the member
        /// name, e.g. the prefix plus "SumS".
        /// </summary>
        public override void AssignAvailableOutputAllocationTypes()
        {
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
                    new EnumValue(){Value = (int) OutputAllocationType.SumQNegative,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.SumQNegative.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.SumQPositive,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.SumQPositive.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.SumS,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.SumS.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.Thd3I,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.Thd3I.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.Thd3U,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.Thd3U.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.Thd3V,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.Thd3V.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.ThdIn,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.ThdIn.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.U,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.U.ToString()},
                    new EnumValue(){Value = (int) OutputAllocationType.V,EnumStringId= OutputAllocationTypeStr + OutputAllocationType.V.ToString()}                                          
            };
        }

        /// <summary>
        /// The base rules go first, then the Hysteresis rule is added to the same
        /// ValidationManager.
        /// </summary>
        public override void InitializeValidation()
        {
            base.InitializeValidation();

            // Hysteresis must lie in the range 0 to 99. The two bound strings are passed as
            // message arguments and must be changed together with the validator's bounds.
            ValidationManager.SetRuleFor(() => Hysteresis, new RangeValidator<int>(0, 99), "DirisDeviceAlarmHysteresisRangeValidation", new List<string>() { 0.ToString(), 99.ToString() });
        }
    }
    [DataContract]
    public class CfgOutputAlarmA40v3 : CfgOutputAlarm
    {
        public CfgOutputAlarmA40v3()
            : base()
        {
            
        }

        /// <summary>
        /// Only calls the base, so A40v3 offers the base's choices rather than the list set by
        /// A40v2.
        /// </summary>
        public override void AssignAvailableOutputAllocationTypes()
        {
            base.AssignAvailableOutputAllocationTypes();
        }

        public override void InitializeValidation()
        {
            base.InitializeValidation();

            // Same Hysteresis rule as in A40v2, repeated in each class; changing one does not
            // change the others.
            ValidationManager.SetRuleFor(() => Hysteresis, new RangeValidator<int>(0, 99), "DirisDeviceAlarmHysteresisRangeValidation", new List<string>() { 0.ToString(), 99.ToString() });
        }
    }
    [DataContract]
    public class CfgOutputAlarmA60 : CfgOutputAlarm
    {
        public CfgOutputAlarmA60()
            : base()
        {
            
        }

        /// <summary>
        /// As in A40v3, A60 keeps the base's allocation choices.
        /// </summary>
        public override void AssignAvailableOutputAllocationTypes()
        {
            base.AssignAvailableOutputAllocationTypes();
        }
        public override void InitializeValidation()
        {
            base.InitializeValidation();

            ValidationManager.SetRuleFor(() => Hysteresis, new RangeValidator<int>(0, 99), "DirisDeviceAlarmHysteresisRangeValidation", new List<string>() { 0.ToString(), 99.ToString() });
        }
    }
}
