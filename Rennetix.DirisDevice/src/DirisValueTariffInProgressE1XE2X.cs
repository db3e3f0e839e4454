/*
 * Handles tariffs for devices whose count and current tariff sit in one register block. A read
 * takes both values from the count block. Availability is decided by reading a device identifier
 * register and accepting only two identifier values. Writing and XML parsing are inherited.
 */
using System;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Class implementing handling of tariff selection for Diris E1.3 and E2.3
    /// </summary>
    public class DirisValueTariffInProgressE1xE2x : DirisValueTariffInProgress
    {
        #region Device ID parameters
        public const int DEVICE_ID_ADDRESS = 0xC355;
        public const int DEVICE_ID_LEN = 0x01;
        public const int DEVICE_ID_E13 = 0x005D;
        public const int DEVICE_ID_E23 = 0x005F;
        #endregion

        public DirisValueTariffInProgressE1xE2x(XElement xml_node_param) : base(xml_node_param)
        {}

        public override ICmdResult ReadServiceForced(string s_dev_name, Object param)
        {
            ICmdResult cmdResult;
            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
            CTariffInProgress serviceValue = m_serviceValue as CTariffInProgress;
            UInt16[] regVal_Tariff;

            // The count block must be at least two words long: word 0 is the count and word 1 is
            // the current tariff. The index address from XML is not read here, and ReteriveValue
            // is bypassed.
            regVal_Tariff = protocolModBus.ReadOperation(m_TariffCount_Address, m_TariffCount_Len);

            if (regVal_Tariff != null)
            {
                serviceValue.TariffCount = (int)regVal_Tariff[0];
                serviceValue.CurrentTariffNumber = (int)regVal_Tariff[1];
                cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }
            return cmdResult;
        }

        public override bool CheckTheAvailablityOfThisService(ServiceCfg serviceCfg, Protocol.Protocol protocol)
        {
            ushort[] regVal_Tariff = null;
            bool isLegacyDevice = false;

            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            // Reads one word at DEVICE_ID_ADDRESS through the protocol passed in, not through the
            // instance's Protocol property.
            regVal_Tariff = protocolModBus.ReadOperation((UInt16)DEVICE_ID_ADDRESS, (UInt16)DEVICE_ID_LEN);

            if(regVal_Tariff != null)
            {
                // The service is reported available only for the E13 or E23 identifiers. A failed
                // read or any other identifier gives false.
                if (regVal_Tariff[0] == DEVICE_ID_E13 || regVal_Tariff[0] == DEVICE_ID_E23)
                    isLegacyDevice = true;
            }
            
            return isLegacyDevice;
        }
    }
}
