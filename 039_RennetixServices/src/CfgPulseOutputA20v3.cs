/*
 * Keeps everything from CfgPulseOutputA10A20, including the four allocations, the alarm fields and
 * the range rules. Only the list of alarm types changes.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Validation;

namespace Rennetix.Services
{
    [DataContract]
    public class CfgPulseOutputA20v3 : CfgPulseOutputA10A20
    {
        /// <summary>
        /// Called from CfgPulseOutputA10A20's constructor through virtual dispatch. It does not
        /// call base and builds fourteen types: the same as CfgPulseOutputA10A20's, in the same
        /// order, but without InternalTemperature.
        /// </summary>
        public override void AssignAvailableAlarmTypes()
        {
            // Because the list is replaced rather than cleared, any list reference taken earlier
            // keeps its old contents.
            AvailableAlarmTypes = new List<EnumValue>();
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.I, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.I.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.In, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.In.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.U, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.U.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.V, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.V.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.P, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.P.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.Q, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.Q.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.S, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.S.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.CPF, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.CPF.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.LPF, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.LPF.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.THDU, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.THDU.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.THDV, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.THDV.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.THDI, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.THDI.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.HOUR, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.HOUR.ToString() });
            AvailableAlarmTypes.Add(new EnumValue { Value = (int)PulseAlarmType.F, EnumStringId = CfgPulseOutputA10A20.PulseAlarmTypeStr + PulseAlarmType.F.ToString() });
        }

        /// <summary>
        /// The body is empty, but the base constructors still fill every choice list, including the
        /// alarm types through the override above. ValidationManager stays null until
        /// InitializeValidation is called.
        /// </summary>
        public CfgPulseOutputA20v3()
        {
        }
    }
}
