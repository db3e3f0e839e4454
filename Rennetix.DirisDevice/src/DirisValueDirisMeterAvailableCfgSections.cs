/*
 * Identifies the connected meter and reports which configuration sections it supports. The
 * constructor reads from XML the register address and length of the device identity, a
 * comma-separated list of accepted device IDs, and an optional firmware-version address. A read
 * compares the first register with that list and records the outcome and a version number in the
 * CAvailableCfgSections value. It calls the virtual AssingAvailableCfgSection hook only when the
 * device matches. ReadServiceForcedNewDirisDevices adds a second check on a product name stored in
 * eight registers.
 */
using Rennetix.Protocol;
using Rennetix.DCSDataAccessLayer;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueDirisMeterAvailableCfgSections : DeviceValue
    {
        private const string XML_ATTR_DEVICE_ID_ADDRESS = "AddressDeviceId";
        private const string XML_ATTR_LENGTH = "Length";
        private const string XML_ATTR_DEVICE_ID_VALUE = "DeviceIdValue";
        private const string XML_ATTR_FIRMWARE_VERSION = "AddressFirmwareVersion";

        protected ushort m_Address;
        protected ushort m_Length;
        protected ushort m_FirmwareVersion;
        private const ushort DEVICE_NAME_ADDRESS = 0xc382;
        private const ushort DEVICE_NAME_LENGTH = 8;
        /// <summary>
        /// Defaults to a single 0, so without a DeviceIdValue attribute only a device ID of 0
        /// matches.
        /// </summary>
        protected int[] deviceIdList = new int[1];

        public DirisValueDirisMeterAvailableCfgSections(XElement xml_node_param)
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CAvailableCfgSections();

            if (xml_node_param != null)
            {
                XAttribute attrib = xml_node_param.Attribute(XML_ATTR_DEVICE_ID_ADDRESS);
                if (attrib != null)
                {
                    if (!ushort.TryParse(attrib.Value, out m_Address))
                    {
                        // m_Address deja mis a zero
                    }
                }
                else
                {
                    // Address deja mis a zero
                }

                attrib = xml_node_param.Attribute(XML_ATTR_LENGTH);
                if (attrib != null)
                {
                    if (!ushort.TryParse(attrib.Value, out m_Length))
                    {
                        // m_Length deja mis a zero
                    }
                }
                else
                {
                    // Length deja mis a zero
                }

                attrib = xml_node_param.Attribute(XML_ATTR_DEVICE_ID_VALUE);
                if (attrib != null)
                {
                    // Example: "12,15" gives {12, 15}. int.Parse throws FormatException for a
                    // non-numeric or empty entry, such as the one a trailing comma leaves, and the
                    // constructor fails.
                    deviceIdList = attrib.Value.Split(',').Select(s => int.Parse(s)).ToArray();
                }
                else
                {
                    // deviceIdList deja mis a 0
                }

                attrib = xml_node_param.Attribute(XML_ATTR_FIRMWARE_VERSION);
                if (attrib != null)
                {
                    if (!ushort.TryParse(attrib.Value, out m_FirmwareVersion))
                    {
                        // m_FirmwareVersion deja mis a zero
                    }
                }
                else
                {
                    // FirmwareVersion deja mis a zero
                }
            }
            else
            {
                // tout est deja mis a 0
            }
        }
        /// <summary>
        /// Does nothing; ReadServiceForced fills the service value directly.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmd_result;
            ushort[] ret_val;
            ProtocolModBus.ProtocolModBus p_mb = Protocol as ProtocolModBus.ProtocolModBus;

            ret_val = p_mb.ReadOperation(m_Address, m_Length);
            if (ret_val != null)
            {
                // The first register is the device ID. A mismatch is still reported as an OK read
                // with IsDeviceTypeIsGood false; only a null read yields ERROR_DEVICE_FAILED.
                if (deviceIdList.Contains((int)ret_val[0]))
                {
                    (m_serviceValue as CAvailableCfgSections).IsDeviceTypeIsGood = true;
                    AssingAvailableCfgSection();
                }
                else (m_serviceValue as CAvailableCfgSections).IsDeviceTypeIsGood = false;

                if (ret_val.Count() >= 2)
                    (m_serviceValue as CAvailableCfgSections).JBusVersion = ret_val[1] / 100.0;
                else
                {
                    // With a one-register read, the version comes from a separate address, and
                    // only when FirmwareVersion was configured. Otherwise JBusVersion keeps its
                    // previous value.
                    if (m_FirmwareVersion != 0)
                    {
                        ret_val = p_mb.ReadOperation(m_FirmwareVersion, 1);
                        if (ret_val != null)
                        {
                            (m_serviceValue as CAvailableCfgSections).JBusVersion = ret_val[0] / 100.0;
                        }
                    }
                }

                cmd_result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else cmd_result = new CmdResult(s_dev_name, Cfg.ServiceName, CmdResult.ERROR_DEVICE_FAILED, string.Format("Unable to read the data"));
            return cmd_result;
        }

        /// <summary>
        /// Hook for derived types, called only after the device ID, and the name where it is
        /// checked, match. The base version does nothing.
        /// </summary>
        protected virtual void AssingAvailableCfgSection()
        {
        }
        /// <summary>
        /// Each register carries two characters, high byte first, and zero bytes are skipped. So
        /// 0x4142 gives "AB", 0x4100 gives "A" and 0x0000 adds nothing.
        /// </summary>
        protected static string GetProductNameFromRegs(ushort[] regs)
        {
            string ret_val = string.Empty;
            foreach (ushort val in regs)
            {
                string subS = string.Empty;
                if (val != 0)
                {
                    if (((Byte)(val >> 8)) != 0)
                        subS = Convert.ToChar((Byte)(val >> 8)).ToString();
                    if (((Byte)val) != 0)
                        subS += Convert.ToChar((Byte)val).ToString();
                    ret_val += subS;
                }
            }
            return ret_val;
        }


            /// <summary>
            /// Runs the same ID check as ReadServiceForced, then reads DEVICE_NAME_LENGTH registers
            /// at DEVICE_NAME_ADDRESS, whose decoded text must equal expectedDeviceType exactly.
            /// Unlike ReadServiceForced, it never reads the separate firmware-version address.
            /// </summary>
            protected ICmdResult ReadServiceForcedNewDirisDevices(string s_dev_name, string expectedDeviceType)
        {
            ICmdResult cmd_result;
            ushort[] ret_val;
            ProtocolModBus.ProtocolModBus p_mb = Protocol as ProtocolModBus.ProtocolModBus;

            ret_val = p_mb.ReadOperation(m_Address, m_Length);
            if (ret_val != null)
            {
                if (deviceIdList.Contains((int)ret_val[0]))
                {
                    if (ret_val.Count() >= 2)
                        (m_serviceValue as CAvailableCfgSections).JBusVersion = ret_val[1] / 100.0;

                    ret_val = p_mb.ReadOperation(DEVICE_NAME_ADDRESS, DEVICE_NAME_LENGTH);
                    if (ret_val != null)
                    {
                        string deviceName = GetProductNameFromRegs(ret_val);

                        if (deviceName == expectedDeviceType)
                        {
                            (m_serviceValue as CAvailableCfgSections).IsDeviceTypeIsGood = true;
                            AssingAvailableCfgSection();
                        }
                        else (m_serviceValue as CAvailableCfgSections).IsDeviceTypeIsGood = false;
                    }
                    else
                    {
                        (m_serviceValue as CAvailableCfgSections).IsDeviceTypeIsGood = true;
                        // If the name cannot be read, the device is accepted on its ID alone.
                        AssingAvailableCfgSection();
                    }
                }
                else (m_serviceValue as CAvailableCfgSections).IsDeviceTypeIsGood = false;

                // An ID or name mismatch still ends here as an OK result, so the caller must
                // inspect IsDeviceTypeIsGood.
                cmd_result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else cmd_result = new CmdResult(s_dev_name, Cfg.ServiceName, CmdResult.ERROR_DEVICE_FAILED, string.Format("Unable to read the data"));
            return cmd_result;
        }
    }
}
