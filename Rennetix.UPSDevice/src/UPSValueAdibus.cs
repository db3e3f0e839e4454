/*
 * Reads an optional address offset and start address from an XML node and, before each forced
 * read, writes a module-dependent register address into the ModBus configuration. Subclasses
 * supply the ModBus and service values and convert the raw word.
 */
using Rennetix.DCSDataAccessLayer.Model;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.UPSDevice
{
    public abstract class UPSValueAdibus : DeviceValueWithParam
    {
        protected const string XML_ATTR_ADDRESS_OFFSET = "AddressOffset";
        protected const string XML_ATTR_START_ADDRESS = "StartAddress";

        protected UInt16 m_AddressOffset;
        protected UInt16 m_StartAddress;

        public UPSValueAdibus()
        {
        }
        public UPSValueAdibus(XElement xml_node_param)
        {
            if (xml_node_param != null)
            {
                XAttribute attr;
                // A missing attribute, or a value that TryParse rejects, leaves the field at 0.
                attr = xml_node_param.Attribute(XML_ATTR_ADDRESS_OFFSET);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_AddressOffset))
                    {
                    }
                }
                 attr = xml_node_param.Attribute(XML_ATTR_START_ADDRESS);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_StartAddress))
                    {
                    }
                }

            }

        }

         /// <summary>
         /// Modules 1 to 8 and 15 get module × 4096 + 16 × offset + start. For example, module 2,
         /// offset 3 and start 10 give 8192 + 48 + 10 = 8250. Any other number, or a null module,
         /// gets the start address alone.
         /// </summary>
         protected virtual UInt16 GetStartAddress(CModuleNumberParam module)
        {
            UInt16 result =m_StartAddress;
            if (module != null)
                if ((1<=module.ModuleNumber && module.ModuleNumber <=8) || module.ModuleNumber==15 )
                    result = (UInt16)(module.ModuleNumber * 4096 + 16 * m_AddressOffset + m_StartAddress);
            return result;
        }

        /// <summary>
        /// A readParams that is not a CModuleNumberParam becomes null here, which selects the plain
        /// start address.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object readParams)
        {
            ICmdResult iCmdRes;
            CModuleNumberParam paramModuleNumber = readParams as CModuleNumberParam;
            ((Cfg as ServiceModBusCfg)).StartAddress =GetStartAddress(paramModuleNumber );
            iCmdRes = Protocol.ReadServiceForced(s_dev_name, Cfg, null, readParams);
            return iCmdRes;
        }

    }


}
