/*
 * Reads and writes a six-register block of significant-variation settings for an A80 device. The
 * block holds an event activation setting, a stream period, and a filter gain and triggering
 * offset for each of Idn and Ipe. The read decodes the registers in that order into the shared
 * m_serviceValue, and the write encodes them back in the same order from m_Address, so the two
 * index layouts must stay in step. Neither path makes a module availability check.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Device Class
    /// </summary>
    public class DirisValueA80RCMSignificantVariation : DirisValueA80Configuration
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DirisValueA80RCMSignificantVariation(XElement xml_node_param1) : base(xml_node_param1)
        {
            m_protoValue = new ModBusValueList();
            // Every read fills this same instance in place.
            m_serviceValue = new CSectionContentRCMSignificantVariationA80();
        }

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            /*Can't work with cache*/
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdResult;

            ProtocolModBus.ProtocolModBus protoModBus = Protocol as ProtocolModBus.ProtocolModBus;

            CSectionContentRCMSignificantVariationA80 sigVarSettings = m_serviceValue as CSectionContentRCMSignificantVariationA80;

            // Six registers are decoded below, so m_Length must be at least 6.
            UInt16[] tb = protoModBus.ReadOperation(m_Address, m_Length);

            if (tb != null)
            {
                // The first two registers are cast to enums without a range check. The remaining
                // four are stored as raw 16-bit numbers with no scaling.
                sigVarSettings.SignificantVariationEventActivation = (RCMSignificantVariationEventActivation)tb[0];
                sigVarSettings.StreamPeriodSignificantVariationEvent = (RCMAverageStreamPeriod)tb[1];
                sigVarSettings.IdnSignificantVariationFilterGain = tb[2];
                sigVarSettings.IdnSignificantVariationTriggeringOffset = tb[3];
                sigVarSettings.IpeSignificantVariationFilterGain = tb[4];
                sigVarSettings.IpeSignificantVariationTriggeringOffset = tb[5];

                cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // read error
                cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, (int)eCmdResult.DATA_NOT_READY,
                    String.Format("Unable to read the data"));
            }

            return cmdResult;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmdResult = null;

            // Write data
            ProtocolModBus.ProtocolModBus protoModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg mbService = service as ServiceModBusCfg;
            CSectionContentRCMSignificantVariationA80 sigVarSettings = value as CSectionContentRCMSignificantVariationA80;
            // Any value that is not this settings type returns INCOMPLETE_REQUEST with nothing
            // written.
            if (sigVarSettings != null)
            {
                // Index order mirrors the read: 0 activation, 1 stream period, 2 and 3 Idn gain
                // and offset, 4 and 5 Ipe gain and offset.
                UInt16[] dataToWrite = new UInt16[6];
                dataToWrite[0] = (UInt16)sigVarSettings.SignificantVariationEventActivation;
                dataToWrite[1] = (UInt16)sigVarSettings.StreamPeriodSignificantVariationEvent;
                dataToWrite[2] = (UInt16)sigVarSettings.IdnSignificantVariationFilterGain;
                dataToWrite[3] = (UInt16)sigVarSettings.IdnSignificantVariationTriggeringOffset;
                dataToWrite[4] = (UInt16)sigVarSettings.IpeSignificantVariationFilterGain;
                dataToWrite[5] = (UInt16)sigVarSettings.IpeSignificantVariationTriggeringOffset;
                // All six registers go out in one Write starting at m_Address; m_Length plays no
                // part in the write.
                cmdResult = protoModBus.Write(s_dev_name, mbService, m_Address, dataToWrite);
            }
            else
            {
                // write error
                cmdResult = new CmdResult(s_dev_name, service.ServiceName, (int)eCmdResult.INCOMPLETE_REQUEST);
            }

            return cmdResult;
        }
    }
}
