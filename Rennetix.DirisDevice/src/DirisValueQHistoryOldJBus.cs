using System.Xml.Linq;
using Rennetix.Services;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Reactive power history for older devices. It uses pointer slot 1 and diagnostic registers
    /// 577 and 578.
    /// </summary>
    public class DirisValueQHistoryOldJBus : DirisValuePowerHistoryOldJBus
    {
        private const int POINTER_INDEX_Q = 1;
        private const int AVG_POSITIVE_LOAD_MEMORIZED = 577; //0x241
        private const int AVG_NEGATIVE_LOAD_MEMORIZED = 578; //0x242
        protected const int SINGLE_BUFFER_SIZE = 4500;

        public DirisValueQHistoryOldJBus(XElement xml_node_param) :
            base(xml_node_param)
        {
            PoniterIndex = POINTER_INDEX_Q;
        }

        protected override IPower CreatePowerValue(double powerValue)
        {
            IPower cv = new CQ();
            (cv as CQ).var = powerValue;
            return cv;
        }

        /// <summary>
        /// When exactly one of the positive and negative load flags reads 1, HistoryDataLen is
        /// doubled to 9000 and AdjustStartAddress receives true. Any exception returns false.
        /// </summary>
        protected override bool InitializeHistoryBufferSizeAndStartAddress(ProtocolModBus.ProtocolModBus protocolModBus)
        {
            bool success = false;
            ushort bufferSize = SINGLE_BUFFER_SIZE;
            try
            {
                //test address DiagReg44.1 = 577 to see if bit 1 of diag reg 44 is enabled
                ushort[] rsp = protocolModBus.ReadOperation(AVG_POSITIVE_LOAD_MEMORIZED, 1);
                bool posLoadEnabled = (rsp != null) && (rsp[0] == 1);

                //test address DiagReg44.2 = 578 to see if bit 2 of diag reg 44 is enabled
                rsp = protocolModBus.ReadOperation(AVG_NEGATIVE_LOAD_MEMORIZED, 1);
                bool negLoadEnabled = (rsp != null) && (rsp[0] == 1);

                bool useWholeBuffer = false;
                /* If positive powers are configured without regard to negative powers, then we
                 have to use the whole buffer, whether negative powers are configured or not. */
                if ((posLoadEnabled && !negLoadEnabled) ||
                    (negLoadEnabled && !posLoadEnabled))
                {
                    bufferSize *= 2;
                    useWholeBuffer = true;
                }

                HistoryDataLen = bufferSize;
                AdjustStartAddress(useWholeBuffer);

                success = true;
            }
            catch
            {
            }
            return success;
        }

        protected virtual void AdjustStartAddress(bool useWholeBuffer)
        {
            //don't do anything by default
        }
    }
}
