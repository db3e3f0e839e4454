/*
 * Simplest threshold-alarm variant: a single output, always available and present, whose
 * thresholds come from register index 0 and 3 of the read block.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    public class DirisValueAlarmsSingleOutput : DirisValueAlarms
    {
        public DirisValueAlarmsSingleOutput() : base()
        {
            // Entry 0 points the only output at the start of the register block.
            alarmsAddressList= new int[1];
        }
        protected override bool[] GetAvailableAlarmsPerOutput(Protocol.Protocol protocol)
        {
            return (new bool[] { true });
        }

        protected override bool CheckModulePresence(Protocol.Protocol protocol)
        {
            return true;
        }
    }
}
