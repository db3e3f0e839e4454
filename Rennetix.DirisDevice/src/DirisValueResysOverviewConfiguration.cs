/*
 * Shared base for Resys overview sections. It parses the register range of each overview field
 * from XML attributes and provides helpers that read and decode those ranges over Modbus. Derived
 * forced reads call the helpers in turn and store the results in the section value. Each helper
 * issues its own read, except the sensing-board helper, which issues six, one per board slot.
 */
using log4net;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueResysOverviewConfiguration : DirisValueDirisMeterB30Configuration
    {
        /// <summary>
        /// Attribute names are matched exactly as spelled here, including the Lenght forms, so
        /// configuration files must use these exact spellings.
        /// </summary>
        protected const string XML_ATTR_CONTROL_BOARD_VERSION_ADDRESS = "AddressControlBoardVersion";
        protected const string XML_ATTR_CONTROL_BOARD_VERSION_LENGTH = "LenghtControlBoardVersion";
        protected const string XML_ATTR_SYSTEM_STATUS_ADDRESS = "AddressSystemStatus";
        protected const string XML_ATTR_SYSTEM_STATUS_LENGTH = "LenghtSystemStatus";
        protected const string XML_ATTR_SENSING_BOARD_ADDRESS = "AddressSensingBoard";
        protected const string XML_ATTR_SENSING_BOARD_LENGTH = "LengthSensingBoard";
        protected const string XML_ATTR_SENSING_BOARD_OFFSET = "OffsetSensingBoard";

        protected ushort m_CBVersionAddress;
        protected ushort m_CBVersionLength;
        protected ushort m_SystemStatusAddress;
        protected ushort m_SystemStatusLength;
        protected ushort m_SensingBoardAddress;
        protected ushort m_SensingBoardLength;
        protected ushort m_SensingBoardOffset;
        /// <summary>
        /// Marker word meaning that a sensing-board slot holds no version.
        /// </summary>
        const ushort reserved = 0xFFFF;

        /// <summary>
        /// Number of sensing-board slots read, numbered 1 to 6.
        /// </summary>
        private int sensingBoardCountMax = 6;


        protected static readonly ILog log = LogManager.GetLogger(typeof(DirisValueResysOverviewConfiguration));

        /// <summary>
        /// Each attribute is optional. A missing one leaves its field at 0, and an unparsable one
        /// also yields 0 through TryParse. A null node leaves every range at 0.
        /// </summary>
        public DirisValueResysOverviewConfiguration(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new Rennetix.Services.CSectionContentOverview();

            if (xml_node_param != null)
            {
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_CONTROL_BOARD_VERSION_ADDRESS);
                if (attr != null)
                {
                    if (!ushort.TryParse(attr.Value, out m_CBVersionAddress))
                    {
                    }
                }
                else
                {
                }
                attr = xml_node_param.Attribute(XML_ATTR_CONTROL_BOARD_VERSION_LENGTH);
                if (attr != null)
                {
                    if (!ushort.TryParse(attr.Value, out m_CBVersionLength))
                    {
                    }
                }
                else
                {
                }
                attr = xml_node_param.Attribute(XML_ATTR_SYSTEM_STATUS_ADDRESS);
                if (attr != null)
                {
                    if (!ushort.TryParse(attr.Value, out m_SystemStatusAddress))
                    {
                    }
                }
                else
                {
                }
                attr = xml_node_param.Attribute(XML_ATTR_SYSTEM_STATUS_LENGTH);
                if (attr != null)
                {
                    if (!ushort.TryParse(attr.Value, out m_SystemStatusLength))
                    {
                    }
                }
                else
                {
                }

                attr = xml_node_param.Attribute(XML_ATTR_SENSING_BOARD_ADDRESS);
                if (attr != null)
                {
                    if (!ushort.TryParse(attr.Value, out m_SensingBoardAddress))
                    {
                    }
                }
                else
                {
                }

                attr = xml_node_param.Attribute(XML_ATTR_SENSING_BOARD_LENGTH);
                if (attr != null)
                {
                    if (!ushort.TryParse(attr.Value, out m_SensingBoardLength))
                    {
                    }
                }
                else
                {
                }

                attr = xml_node_param.Attribute(XML_ATTR_SENSING_BOARD_OFFSET);
                if (attr != null)
                {
                    if (!ushort.TryParse(attr.Value, out m_SensingBoardOffset))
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

        /// <summary>
        /// Uses the inherited m_Address and m_Length range and needs at least three words. A null
        /// response yields an empty string.
        /// </summary>
        protected string GetControlBoardSerialNumber(ProtocolModBus.ProtocolModBus protocolModBus)
        {
            ushort[] res;
            string result = string.Empty;

            res = protocolModBus.ReadOperation(m_Address, m_Length);

            if (res != null)
            {
                // The words are joined in decimal with no separator, so 12, 345 and 6 give
                // "123456".
                result = String.Format("{0}{1}{2}",res[0],res[1],res[2]);
            }
            return result;
        }

        /// <summary>
        /// Builds major.minor.build from the first three words, so 1, 2 and 3 give "1.2.3". A null
        /// response gives "0.0".
        /// </summary>
        protected string GetControlBoardVersion(ProtocolModBus.ProtocolModBus protocolModBus)
        {
            ushort[] res;
            Version version = new Version();
            
            res = protocolModBus.ReadOperation(m_CBVersionAddress, m_CBVersionLength);
            
            if (res != null)
            {
                version = new Version(res[0], res[1], res[2]);
            }
            return version.ToString();
        }

        protected ResysSystemStatus GetSystemStatus(ProtocolModBus.ProtocolModBus protocolModBus)
        {
            ushort[] res;
            ResysSystemStatus systemStatus = default(ResysSystemStatus);

            res = protocolModBus.ReadOperation(m_SystemStatusAddress, m_SystemStatusLength);

            if (res != null)
            {
                // Keeps the second byte of BitConverter's output for word 0, which is the
                // high-order byte on little-endian machines, so 0x0203 gives 2. A null response
                // keeps the enum's default.
                systemStatus = (ResysSystemStatus)BitConverter.GetBytes(res[0])[1];
            }
            
            return systemStatus;
        }

        /// <summary>
        /// Slot 1 is read at m_SensingBoardAddress and each later slot one offset further on. For
        /// example, address 100 with offset 10 reads 100, 110 and so on up to 150. The results are
        /// keyed 1 to 6.
        /// </summary>
        protected Dictionary<int, string> GetSensingBoardVersion(ProtocolModBus.ProtocolModBus protocolModBus)
        {
            ushort[] res;
            ushort sensingBoardAddress = m_SensingBoardAddress;

            Dictionary<int, string> sensingBoards = new Dictionary<int,string>();

            res = protocolModBus.ReadOperation(sensingBoardAddress, m_SensingBoardLength);
            AvailableSensingBoard( res, 1, ref sensingBoards);

            for(int i = 2; i <= this.sensingBoardCountMax; i++)
            {
                // The ushort addition wraps past 65535 in an unchecked context.
                sensingBoardAddress += m_SensingBoardOffset;
                res = protocolModBus.ReadOperation(sensingBoardAddress, m_SensingBoardLength);
                AvailableSensingBoard(res, i, ref sensingBoards);
            }

            return sensingBoards;
        }

        /// <summary>
        /// Reads words 1 and 2 as major.minor and ignores word 0, so {0, 2, 5} gives "2.5". When
        /// both words are 0xFFFF, the slot is recorded as "0.0". regs must hold at least three
        /// words. A null array throws, which the C20 and C60 forced reads catch and report as -4.
        /// </summary>
        protected void AvailableSensingBoard(ushort[] regs, int range, ref Dictionary<int, string> sensingBoards)
        {
            if (regs[1] == reserved && regs[2] == reserved)
            {
                sensingBoards.Add(range, new Version().ToString());
            }
            else
            {
                sensingBoards.Add(range, new Version(regs[1], regs[2]).ToString());
            }
        }
    }
}
