/*
 * Reads the ready state of an ATySP switch. ReadServiceForced reads registers at m_Address over
 * ModBus, maps the first word to a SwitchProductAvailability and stores it in the CSwitchReady
 * held in m_serviceValue. A failed read returns a read error result and leaves the stored value
 * unchanged.
 */
using Rennetix.Manager;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;
using System;

namespace Rennetix.DirisDevice
{
    public class DirisValueProductReadyATySP : DirisValueATySPConfiguration
    {
        public DirisValueProductReadyATySP(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSwitchReady();
        }

        /// <summary>
        /// Does nothing; the value is refreshed only by ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(String s_dev_name, Object param)
        {
            ICmdResult res = null;

            ProtocolModBus.ProtocolModBus protocol = Protocol as ProtocolModBus.ProtocolModBus;
            CSwitchReady productReady = m_serviceValue as CSwitchReady;

            ushort[] dataArray = protocol.ReadOperation(this.m_Address, this.m_Length);

            if (dataArray != null)
            {
                // Only the first word is used, even when m_Length is larger.
                productReady.ProductReady = GetProductReady(dataArray[0]);
                res = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {//read error
                res = new CmdResult(s_dev_name, Cfg.ServiceName, (int)Enums.CmdResultKo.ErrorReadProtocol, string.Format("Unable to read the data"));
            }
            return res;
        }

        /// <summary>
        /// Maps 0 to AVAILABLE and every other word, including 1, to NOT_AVAILABLE; for example, 7
        /// gives NOT_AVAILABLE.
        /// </summary>
        private SwitchProductAvailability GetProductReady(ushort currentProductReady)
        {
            SwitchProductAvailability state = SwitchProductAvailability.NOT_AVAILABLE;

            switch (currentProductReady)
            {
                case 0:
                    state = SwitchProductAvailability.AVAILABLE;
                    break;
                case 1:
                    state = SwitchProductAvailability.NOT_AVAILABLE;
                    break;
            }

            return state;
        }
    }
}
