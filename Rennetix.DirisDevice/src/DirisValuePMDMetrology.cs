/*
 * Base class for per-load metrology values that can check, before reading, whether the service
 * applies to the configured load. The check runs only when all three load-type attributes parse
 * from the XML; otherwise the service is reported available. It reads the maximum load number at
 * 0x34C0 and the availability bitmask at 0x34C1. It then reads the load-type word at
 * LoadTypeAddress + index × LoadTypeOffset and passes it to GetServiceAvailablity, which
 * subclasses override. Init copies StartAddress from the Modbus configuration.
 */
using System;
using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Services.Metrology;

namespace Rennetix.DirisDevice
{
    public abstract class DirisValuePMDMetrology : DirisValuePMD
    {
        #region Const
        /// <summary>
        /// Set by Init from the service configuration.
        /// </summary>
        protected UInt16 m_StartAddress = 0;
        private UInt16 MAX_LOAD_NUMBER_START_ADDR = 0x34C0;
        private UInt16 MAX_LOAD_NUMBER_ADDR_LEN = 0x01;
        private UInt16 AVAIL_LOADS_START_ADDR = 0x34C1;
        private UInt16 AVAIL_LOADS_ADDR_LEN = 0x01;
        private UInt16[] AVAIL_VALUES = { 0x0001, 0x0002, 0x0004, 0x0008, 0x0010, 0x0020, 0x0040, 0x0080, 0x0100, 0x0200, 0x0400, 0x0800, 0x1000, 0x2000, 0x4000, 0x8000};
        #endregion
        #region XML Constant
        public const String XML_ATTR_LOADTYPE_ADDRESS = "LoadTypeAddress";
        public const String XML_ATTR_LOADTYPE_ADDRESS_LEN = "LenOfLoadTypeData";
        public const String XML_ATTR_LOADTYPE_OFFSET = "LoadTypeOffset";

        private UInt16 m_LoadTypeAddress;
        private UInt16 m_LoadTypeAddressLen;
        private UInt16 m_LoadTypeOffset;
        private Int32 m_LoadNumber;
        /// <summary>
        /// Becomes true only when all three attributes are present and parse.
        /// </summary>
        private bool m_hasToCheckServiceAvailability = false;
        private log4net.ILog m_log = log4net.LogManager.GetLogger(typeof(DirisValuePMDMetrology));        
        #endregion
        #region Constructors

        public DirisValuePMDMetrology()
        {     
        }

        public DirisValuePMDMetrology(XElement xml_node_param) : base(xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute attr_res = xml_node_param.Attribute(XML_ATTR_LOADTYPE_ADDRESS);
                XAttribute attr_resLen = xml_node_param.Attribute(XML_ATTR_LOADTYPE_ADDRESS_LEN);
                XAttribute attr_resOffset = xml_node_param.Attribute(XML_ATTR_LOADTYPE_OFFSET);

                // The && chain stops at the first missing or unparsable attribute and leaves the
                // check disabled.
                if (attr_res != null && UInt16.TryParse(attr_res.Value, out m_LoadTypeAddress)
                    && attr_resLen != null && UInt16.TryParse(attr_resLen.Value, out m_LoadTypeAddressLen)
                    && attr_resOffset != null && UInt16.TryParse(attr_resOffset.Value, out m_LoadTypeOffset))
                {
                    m_hasToCheckServiceAvailability = true;
                }
            }
            else
            {
                // Logged only when the node itself is missing; missing attributes on an existing
                // node disable the check without a log entry.
                m_log.WarnFormat("No load type parameters => It will be impossible to check the service availability before to read it.");
            }
        }
        #endregion

        #region abstract method implementation       
        /// <summary>
        /// 
        /// </summary>
        /// <param name="serviceCfg"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg serviceCfg, Protocol.Protocol protocol)
        {
            // Available by default when no load-type check is configured.
            bool serviceAvailable = true;

            if (m_hasToCheckServiceAvailability)
            {
                serviceAvailable = false;
                ProtocolModBus.ProtocolModBus protocolMB = protocol as ProtocolModBus.ProtocolModBus;
                Type service = this.Cfg.FinalServiceType;
                // Performs a Modbus read each time the check runs.
                UInt16 maxLoadNumber = this.GetMaxLoadNumber();

                // A load number from 1 to the maximum becomes zero-based; anything else uses index
                // 0. With load 2 and a LoadTypeOffset of 0x20, the address below is
                // LoadTypeAddress + 0x20.
                UInt16 idx = (UInt16)(((m_LoadNumber > 0) && (m_LoadNumber <= maxLoadNumber)) ? m_LoadNumber - 1 : 0);
                UInt16 addr = (UInt16)(this.m_LoadTypeAddress + (idx * this.m_LoadTypeOffset));

                // An unavailable load, or an address of 0, leaves the service unavailable without
                // reading the load type.
                if (IsLoadAvailable(idx) == true && addr != 0)
                {
                    ushort[] addrValue = protocolMB.ReadOperation(addr, this.m_LoadTypeAddressLen);

                    if (addrValue != null)
                    {
                        // Only the first word is used, even when LenOfLoadTypeData asks for more.
                        UInt16 val = addrValue[0];
                        serviceAvailable = this.GetServiceAvailablity(val, service);
                    }
                }
            }
            return serviceAvailable;
        }
        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="loadType"></param>
        /// <param name="serviceType"></param>
        /// <returns></returns>
        protected virtual bool GetServiceAvailablity(UInt16 loadType, Type serviceType)
        {
            // Base implementation accepts every service; DirisValuePMDKFactor narrows this per
            // load type.
            return true;
        }

        /// <summary>
        /// Returns 0 when the read fails. No load number then passes the range test in
        /// CheckTheAvailablityOfThisService, and index 0 is used.
        /// </summary>
        protected override ushort GetMaxLoadNumber()
        {
            UInt16 maxLoadNumber = 0;
            ProtocolModBus.ProtocolModBus protocolMB = Protocol as ProtocolModBus.ProtocolModBus;
            ushort[] addrValueMaxLoadNumbers = protocolMB.ReadOperation(MAX_LOAD_NUMBER_START_ADDR, MAX_LOAD_NUMBER_ADDR_LEN);
            if (addrValueMaxLoadNumbers != null && addrValueMaxLoadNumbers.Length != 0)
            {
                maxLoadNumber = addrValueMaxLoadNumbers[0];
            }

            return maxLoadNumber;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="loadNumber"></param>
        /// <returns></returns>
        protected Boolean IsLoadAvailable(UInt16 loadNumber)
        {
            bool availableLoad = false;
            ProtocolModBus.ProtocolModBus protocolMB = Protocol as ProtocolModBus.ProtocolModBus;
            ushort[] addrValueAvailableLoads = protocolMB.ReadOperation(AVAIL_LOADS_START_ADDR, AVAIL_LOADS_ADDR_LEN);
            if (addrValueAvailableLoads != null && addrValueAvailableLoads.Length != 0)
            {
                // The index selects one bit: index 1 with a bitmask of 0x0003 tests 0x0002 and
                // returns true.
                availableLoad = (addrValueAvailableLoads[0] & AVAIL_VALUES[loadNumber]) == (AVAIL_VALUES[loadNumber]);
            }
            return availableLoad;
        }

        /// <summary>
        /// base.Init runs first, and only then is StartAddress read from Cfg.
        /// </summary>
        public override void Init()
        {
            base.Init();
            this.m_StartAddress = (this.Cfg as ServiceModBusCfg).StartAddress;
        }
        #endregion
    }
}
