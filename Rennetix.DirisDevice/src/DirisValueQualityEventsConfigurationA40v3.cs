/*
 * Reads and writes the voltage sag and swell settings of an A40 meter as four Modbus registers:
 * sag threshold, sag hysteresis, swell threshold and swell hysteresis. Reading requires option
 * module 64 and copies the registers unchanged into the service object. Writing casts the four
 * values back in the same order and sends them to m_Address.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Rennetix.Protocol;
using Rennetix.Services;
using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Ixvetia.Framework.Extension;

namespace Rennetix.DirisDevice
{
    public class DirisValueQualityEventsConfigurationA40v3 : DirisValueDirisMeterA40v3Configuration
    {
        /// <summary>
        /// Option code the availability check looks for.
        /// </summary>
        public const int MEMORY_MODULE_OPTION = 64;

        public DirisValueQualityEventsConfigurationA40v3(XElement xml_node_param)
            : base(xml_node_param)
        {
            this.m_protoValue = new ModBusValueList();
            this.m_serviceValue = new CSectionContentQualityEventsA40v3();
        }


        #region Extension methods
        /// <summary>
        /// update services value from protocol value
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            //no need to do implement this function for current device
        }

        /// <summary>
        /// Read Service Force
        /// </summary>
        public override ICmdResult ReadServiceForced(String s_dev_name, object param)
        {
            ICmdResult res;
            ushort[] newRegs;

            bool isValueRead = false;

            ProtocolModBus.ProtocolModBus protocol = this.Protocol as ProtocolModBus.ProtocolModBus;

            CSectionContentQualityEventsA40v3 qualityEvents = this.m_serviceValue as CSectionContentQualityEventsA40v3;
            
            // Without the module no registers are read, and -1 is returned with a message.
            isValueRead = CheckTheAvailablityOfThisService(this.Cfg, base.Protocol);

            if (isValueRead)
            {
                newRegs = protocol.ReadOperation(m_Address, m_Length);
                if (newRegs != null)
                {
                    // Values are stored raw, with no scaling; the read must return at least four
                    // registers, taken from the start of the block.
                    qualityEvents.VoltageSagThreshold = newRegs[0];
                    qualityEvents.VoltageSagHysteresis = newRegs[1];
                    qualityEvents.VoltageSwellThreshold = newRegs[2];
                    qualityEvents.VoltageSwellHysteresis = newRegs[3];
                    
                    res = new CmdResultOK(s_dev_name, this.Cfg.ServiceName, this.ServiceValue);
                }
                else
                {
                    res = new CmdResult(s_dev_name, this.Cfg.ServiceName, -4, "Unable to read the data");
                }
            }
            else
            {
                res = new CmdResult(s_dev_name, this.Cfg.ServiceName, -1, "Device is not in good configuration, respective module not present");
            }
            return res;
        }

        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {

            return CheckAvailableModuleExists(Cfg, protocol, MEMORY_MODULE_OPTION);
        }

        public override ICmdResult WriteServiceForced(String s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult res = null;

            ushort[] regVals;

            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModBusCfg = service as ServiceModBusCfg;

            CSectionContentQualityEventsA40v3 qualityEvents = value as CSectionContentQualityEventsA40v3;

            if (qualityEvents != null)
            {
                // Same register order as the read, so a value that was read and then written back
                // lands in the same register.
                regVals = new ushort[4];

                // Each value is cast to UInt16, so it must lie within 0 to 65535 to reach the
                // device unchanged.
                regVals[0] = (UInt16)qualityEvents.VoltageSagThreshold;
                regVals[1] = (UInt16)qualityEvents.VoltageSagHysteresis;
                regVals[2] = (UInt16)qualityEvents.VoltageSwellThreshold;
                regVals[3] = (UInt16)qualityEvents.VoltageSwellHysteresis;

                res = protocolModBus.Write(s_dev_name, serviceModBusCfg, m_Address, regVals); 
            }
            else
            {
                // A value of any other type yields -2 with no write.
                res = new CmdResult(s_dev_name, serviceModBusCfg.ServiceName, -2);
            }

            return res;
        }

        #endregion
    }
}
