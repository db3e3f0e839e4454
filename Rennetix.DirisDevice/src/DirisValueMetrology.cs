/*
 * Base for services that hold a single value and whose availability can depend on the device's
 * network type. The constructor reads the register address and length of the network type from
 * XML. CheckTheAvailablityOfThisService reads that register and passes its first word, with the
 * service type, to GetServiceAvailablity, which subclasses can override. When no address is
 * configured, the service counts as available without a device read.
 */
using System;
using System.Xml.Linq;
using Rennetix.Services;
using Rennetix.DCSDataAccessLayer;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using log4net;
using Rennetix.Device;

namespace Rennetix.DirisDevice
{
    public abstract class DirisValueMetrology : DeviceValue
    {
        /// <summary>
        /// 网络类型地址de xml attribute name
        /// </summary>
        public const string XML_ATTR_NETWORK_ADDRESS = "NetworkAddress";

        /// <summary>
        /// 网络类型地址 的长度 xml attribute name
        /// </summary>
        public const string XML_ATTR_NETWORK_ADDRESS_LEN = "LenOfNetworkData";

        /// <summary>
        /// 通信地址类型地址
        /// </summary>
        private UInt16 m_NetworkAddress;

        /// <summary>
        /// 通信地址类型的长度
        /// </summary>
        private UInt16 m_NetworkAddressLen;

        #region construct

        public DirisValueMetrology() :
            base() 
        {
        }

        //
        // 摘要:
        //     构造一个 CNodeValueMetrology, 具有单个值的所有服务可以继承它

        public DirisValueMetrology(XElement xml_node_param) :
            base()
        {
            // With a null node, or missing or unparsable attributes, both fields stay 0, which
            // turns off the network-type check.
            if (xml_node_param != null)
            {
                XAttribute attribute = xml_node_param.Attribute(XML_ATTR_NETWORK_ADDRESS);
                if (attribute != null)
                {
                    if (!UInt16.TryParse(attribute.Value, out this.m_NetworkAddress))
                    {
                    }
                }
                else
                {
                }

                attribute = xml_node_param.Attribute(XML_ATTR_NETWORK_ADDRESS_LEN);
                if (attribute != null)
                {
                    if (!UInt16.TryParse(attribute.Value, out this.m_NetworkAddressLen))
                    {
                    }
                }
                else
                {
                }
            }
            else
            {
            }
        }

        #endregion 

        #region DeviceValue override

        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Rennetix.Protocol.Protocol protocol)
        {
            bool flag = false;
            ProtocolModBus.ProtocolModBus protocolModbus = protocol as ProtocolModBus.ProtocolModBus;
            Type serviceCfgType = Cfg.FinalServiceType;

            // An address of 0 means no check; otherwise a failed read returns false, so the
            // service counts as unavailable.
            if (this.m_NetworkAddress != 0)
            {
                ushort[] readarray = protocolModbus.ReadOperation(this.m_NetworkAddress, m_NetworkAddressLen);
                if (readarray != null)
                {
                    // Only the first register read is used as the network type.
                    ushort networkType = readarray[0];
                    flag = this.GetServiceAvailablity(networkType, serviceCfgType);
                }
            }
            else
            {
                flag = true;
            }
            return flag;
        }
        #endregion
        /// <summary>
        /// The default accepts every network type and service type. Subclasses override it to
        /// filter by the network type read above.
        /// </summary>
        protected virtual bool GetServiceAvailablity(UInt16 networkType, Type serviceType)
        {
            return true;
        }
    }
}
