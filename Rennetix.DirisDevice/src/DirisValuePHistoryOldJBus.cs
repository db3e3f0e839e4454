using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.ProtocolModBus;
using System.Xml.Linq;
using log4net;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Active power history for older devices. It uses pointer slot 0 of the date/time block and
    /// diagnostic registers 575 and 576.
    /// </summary>
    public class DirisValuePHistoryOldJBus : DirisValuePowerHistoryOldJBus
    {
        private const int POINTER_INDEX_P = 0;
        private const int AVG_POSITIVE_POWER_MEMORIZED = 575; //0x23F
        private const int AVG_NEGATIVE_POWER_MEMORIZED = 576; //0x240
        /// <summary>
        /// Size in words of one history buffer. When only one sign is memorized, the size is
        /// doubled.
        /// </summary>
        protected const int SINGLE_BUFFER_SIZE = 4500;

        public DirisValuePHistoryOldJBus(XElement xml_node_param) :
            base(xml_node_param)
        {
            PoniterIndex = POINTER_INDEX_P;
        }

        protected override IPower CreatePowerValue(double powerValue)
        {
            IPower cv = new CP();
            (cv as CP).Watts = powerValue;
            return cv;
        }

        /// <summary>
        /// Reads both memorization flags, and a flag counts only when its register reads exactly 1.
        /// When exactly one of the two is enabled, HistoryDataLen becomes 9000 instead of 4500. Any
        /// exception returns false without changing the length.
        /// </summary>
        protected override bool InitializeHistoryBufferSizeAndStartAddress(ProtocolModBus.ProtocolModBus protocolModBus)
        {
            bool success = false;
            ushort bufferSize = SINGLE_BUFFER_SIZE;
            try
            {
                //test address DiagReg43.9 = 575 to see if bit 9 of diag reg 43 is enabled
                ushort[] rsp = protocolModBus.ReadOperation(AVG_POSITIVE_POWER_MEMORIZED, 1);
                bool posPowerEnabled = (rsp != null) && (rsp[0] == 1);

                //test address DiagReg44.0 = 576 to see if bit 0 of diag reg 44 is enabled
                rsp = protocolModBus.ReadOperation(AVG_NEGATIVE_POWER_MEMORIZED, 1);
                bool negPowerEnabled = (rsp != null) && (rsp[0] == 1);

                bool useWholeBuffer = false;
                /* If positive powers are configured without regard to negative powers, then we
                 have to use the whole buffer, whether negative powers are configured or not. */
                if ((posPowerEnabled && !negPowerEnabled) ||
                    (negPowerEnabled && !posPowerEnabled))
                {
                    bufferSize *= 2;
                    useWholeBuffer = true;
                }

                // The start address moves only when the buffer size changes, so a later read
                // does not move it again.
                if (HistoryDataLen != bufferSize)
                    AdjustStartAddress(useWholeBuffer);
                HistoryDataLen = bufferSize;

                success = true;
            }
            catch
            {
            }
            return success;
        }

        /// <summary>
        /// Hook for subclasses whose start address depends on the buffer layout.
        /// </summary>
        protected virtual void AdjustStartAddress(bool useWholeBuffer)
        {
            //don't do anything by default
        }
    }
}
