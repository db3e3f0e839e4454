/*
 * Runs device auto-detection over Modbus and reports the found devices, and the devices sharing an
 * address, through a CAutoDetectionDevices value. The constructor loads register addresses from
 * XML attributes for the command, status, page request, two result areas, conflict table and
 * address-set block. A read only pages through the existing detection results. A write with
 * IsDoAutoDetection set may first send new addresses to selected devices. It then triggers a fresh
 * detection, polls the status register until detection stops, and pages through the results the
 * same way. Waits use Thread.Sleep, so a write can block the calling thread for minutes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Threading;

namespace Rennetix.DirisDevice
{
    public class DirisValueG50AutoDetection : DirisValueDirisMeterG50Configuration
    {
        private const ushort FIRST_DATA_VALUE = 0x0001;
        /// <summary>
        /// Words read from the R2 area per page: four records of 23 words each, 4 × 23 = 92.
        /// </summary>
        private const ushort DEVICE_DATA_LEN = 46 * 2;
        /// <summary>
        /// Word count read from the R1 area on each page, and also the record size in the conflict
        /// table.
        /// </summary>
        private const ushort HEADER_SIZE = 3;
        /// <summary>
        /// Conflict table length: 32 records of 3 words, 96 words in all.
        /// </summary>
        private const ushort CONFLICTED_DEVICE_DATA_LEN = 32 * HEADER_SIZE;
        /// <summary>
        /// A page holding fewer than this many devices is treated as the last page.
        /// </summary>
        private const ushort MAX_DEVICE_COUNT = 4;
        #region Fields

        // Config Params
        public const string XML_ATTR_ADDRESSAUTODETECTIONCOMMAND = "AddressAutoDetectionCommand";
        /// <summary>
        /// Attribute names for the register addresses loaded in the constructor.
        /// </summary>
        public const string XML_ATTR_ADDRESSAUTODETECTIONSTATUS = "AddressAutoDetectionStatus";
        public const string XML_ATTR_ADDRESSGETDEVICES = "AddressGetDevices";
        public const string XML_ATTR_ADDRESSR1AREA = "AddressR1Area";
        public const string XML_ATTR_ADDRESSR2AREA = "AddressR2Area";
        public const string XML_ATTR_ADDRESSCONFLICTDEVICE = "AddressConflictDevice";
        public const string XML_ATTR_ADDRESSSETADDRESS = "AddressSetAddress";


        /// <summary>
        /// Register addresses. The command and status registers drive a scan, the get-devices
        /// register selects a result page, R1 holds the page header and R2 the device records. Each
        /// is zero when its attribute is missing or unparsable.
        /// </summary>
        private ushort m_AutoDetectionCommand;
        private ushort m_AutoDetectionStatus;
        private ushort m_GetAutoDetectDevices;
        private ushort m_R1Area;
        private ushort m_R2Area;
        private ushort m_ConflictDevice;
        private ushort m_AddressSetAddress;
        #endregion

        #region Constructor
        /// <summary>
        /// Fills the seven register addresses from the XML node; a null node leaves all seven at
        /// zero.
        /// </summary>
        public DirisValueG50AutoDetection(XElement xml_node_param)
        {
            m_serviceValue = new CAutoDetectionDevices();
            m_protoValue = new ModBusValueList();

            if (xml_node_param != null)
            {
                XAttribute attrib;

                attrib = xml_node_param.Attribute(XML_ATTR_ADDRESSAUTODETECTIONCOMMAND);
                if (attrib == null)
                {
                    // attribute doesn't exist, do we care? Caller will fail because of missing field
                }
                else
                {
                    if (!UInt16.TryParse(attrib.Value, out m_AutoDetectionCommand))
                    {
                        // the address attribute is weird, do we care? Caller will fail because of missing field
                    }
                }
                attrib = xml_node_param.Attribute(XML_ATTR_ADDRESSAUTODETECTIONSTATUS);
                if (attrib == null)
                {
                    // attribute doesn't exist, do we care? Caller will fail because of missing field
                }
                else
                {
                    if (!UInt16.TryParse(attrib.Value, out m_AutoDetectionStatus))
                    {
                        // the address attribute is weird, do we care? Caller will fail because of missing field
                    }
                }
                attrib = xml_node_param.Attribute(XML_ATTR_ADDRESSGETDEVICES);
                if (attrib == null)
                {
                    // attribute doesn't exist, do we care? Caller will fail because of missing field
                }
                else
                {
                    if (!UInt16.TryParse(attrib.Value, out m_GetAutoDetectDevices))
                    {
                        // the address attribute is weird, do we care? Caller will fail because of missing field
                    }
                }
                attrib = xml_node_param.Attribute(XML_ATTR_ADDRESSR1AREA);
                if (attrib == null)
                {
                    // attribute doesn't exist, do we care? Caller will fail because of missing field
                }
                else
                {
                    if (!UInt16.TryParse(attrib.Value, out m_R1Area))
                    {
                        // the Length attribute is weird, do we care? Caller will fail because of missing field
                    }
                }
                attrib = xml_node_param.Attribute(XML_ATTR_ADDRESSR2AREA);
                if (attrib == null)
                {
                    // attribute doesn't exist, do we care? Caller will fail because of missing field
                }
                else
                {
                    if (!UInt16.TryParse(attrib.Value, out m_R2Area))
                    {
                        // the Length attribute is weird, do we care? Caller will fail because of missing field
                    }
                }
                attrib = xml_node_param.Attribute(XML_ATTR_ADDRESSCONFLICTDEVICE);
                if (attrib == null)
                {
                    // attribute doesn't exist, do we care? Caller will fail because of missing field
                }
                else
                {
                    if (!UInt16.TryParse(attrib.Value, out m_ConflictDevice))
                    {
                        // the Length attribute is weird, do we care? Caller will fail because of missing field
                    }
                }
                attrib = xml_node_param.Attribute(XML_ATTR_ADDRESSSETADDRESS);
                if (attrib == null)
                {
                    // attribute doesn't exist, do we care? Caller will fail because of missing field
                }
                else
                {
                    if (!UInt16.TryParse(attrib.Value, out m_AddressSetAddress))
                    {
                        // the Length attribute is weird, do we care? Caller will fail because of missing field
                    }
                }
            }
        }
        #endregion

        #region Private Operations
        /// <summary>
        /// Does nothing; the content is filled by the read and scan methods.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }
        #endregion

        #region ICfg implementation
        #region Read Data

        /// <summary>
        /// Reads the results of the last detection without starting a new one.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            return ReadForced(s_dev_name, this.Cfg, Protocol as ProtocolModBus.ProtocolModBus);
        }

        public ICmdResult ReadForced(string s_dev_name, ServiceCfg Cfg, ProtocolModBus.ProtocolModBus protocolModBus)
        {
            ICmdResult result = null;

            ServiceModBusCfg serviceModbusCfg = Cfg as ServiceModBusCfg;
            CAutoDetectionDevices sectionContent = m_serviceValue as CAutoDetectionDevices;

            // Replaces the device list with an empty one before paging, so devices from earlier
            // reads do not pile up.
            sectionContent.Devices = new List<CAutoDetectionDevice>();

            result = GetScanDeviceData(s_dev_name, protocolModBus, serviceModbusCfg, sectionContent);

            return result;
        }

        /// <summary>
        /// Each loop writes a device ID to the get-devices register and reads the three-word header
        /// from R1: word 0 is the next ID, word 1 the device count. It then decodes that many
        /// records from R2. The first page is requested with 0xFFFF, and each later page with the
        /// next ID from the header. The loop ends on a page of fewer than four devices, on a failed
        /// header read (the count stays 0) or on a failed write. For example, six devices give a
        /// page of four and then a page of two.
        /// </summary>
        private ICmdResult GetScanDeviceData(string s_dev_name, ProtocolModBus.ProtocolModBus protocolModBus, ServiceModBusCfg serviceModbusCfg, CAutoDetectionDevices sectionContent)
        {
            
            ICmdResult result = null;
            ushort[] registers = new ushort[1];
            ushort[] regsRecords = null;
            ushort nextDeviceId = 0xFFFF;

            bool isReadingCompleted = false;
            do
            {
                registers[0] = nextDeviceId;
                result = protocolModBus.Write(s_dev_name, serviceModbusCfg, m_GetAutoDetectDevices, registers);
                if (result != null && result.Success)
                {
                    int deviceCount = 0;
                    regsRecords = protocolModBus.ReadOperation(this.m_R1Area, HEADER_SIZE);
                    if (regsRecords != null)
                    {
                        nextDeviceId = regsRecords[0];
                        deviceCount = regsRecords[1];
                    }
                    if (deviceCount < MAX_DEVICE_COUNT)
                    {
                        isReadingCompleted = true;
                    }
                    regsRecords = protocolModBus.ReadOperation(this.m_R2Area, DEVICE_DATA_LEN);
                    if (regsRecords != null)
                    {
                        GetAutoDetectedDeviceList(regsRecords, sectionContent, deviceCount);
                    }
                }
                else
                    isReadingCompleted = true;
            } while (!isReadingCompleted);

            // Cleared so that writing this same value back without setting the flag again takes
            // the no-scan branch of WriteServiceForced.
            sectionContent.IsDoAutoDetection = false;
            // The conflict table is read even after a failed paging write, but the result is OK
            // only when the last paging write and this read both succeeded.
            regsRecords = protocolModBus.ReadOperation(this.m_ConflictDevice, CONFLICTED_DEVICE_DATA_LEN); //96
            if (result != null && result.Success && regsRecords != null)
            {
                GetConflictedDeviceList(regsRecords, sectionContent);
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, CmdResult.ECmdResult.CMD_PROTOCOL_ERROR);
            }

            return result;
        }

        /// <summary>
        /// Decodes deviceCount records of 23 words: words 0–7 hold the name, 8–15 the type text, 16
        /// the Modbus address, 18 the enabled flag, 19–20 the IP address and 21–22 the device ID.
        /// Records whose flag word is not 1 are skipped, so the list can be shorter than
        /// deviceCount.
        /// </summary>
        private void GetAutoDetectedDeviceList(ushort[] regsRecords, CAutoDetectionDevices sectionContent, int deviceCount)
        {
            for (int i = 0; i < deviceCount; i++)
            {
                CAutoDetectedDevice eachDevice = new CAutoDetectedDevice();

                eachDevice.DeviceEnabled = regsRecords[23 * i + 18] == 0x1;
                if (eachDevice.DeviceEnabled)
                {
                    ushort[] nameOfDevice = new ushort[8];
                    int startOfNameSection = 23 * i;
                    Array.Copy(regsRecords, startOfNameSection, nameOfDevice, 0, 8);
                    eachDevice.DeviceName = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(nameOfDevice);
                    Array.Copy(regsRecords, startOfNameSection + 8, nameOfDevice, 0, 8);
                    string deviceName = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(nameOfDevice);

                    // Only the digits of the type text are kept, so "ABC 123" becomes "123" before
                    // GetDeviceTypeName maps it.
                    deviceName = new string(deviceName.Where(p => Char.IsDigit(p) == true).ToArray());
                    eachDevice.DeviceType = GetDeviceTypeName(deviceName);

                    eachDevice.DeviceAddress = regsRecords[startOfNameSection + 16];
                    eachDevice.DeviceIPAddress = DirisValueCommonUtilityFunctions.GetIPAddresStringFromTwoWords(regsRecords[startOfNameSection + 19], regsRecords[startOfNameSection + 20]);

                    nameOfDevice = new ushort[2];
                    Array.Copy(regsRecords, startOfNameSection + 21, nameOfDevice, 0, 2);
                    eachDevice.DeviceID = DirisValueCommonUtilityFunctions.GetStringFromHexValue(nameOfDevice);

                    sectionContent.Devices.Add(eachDevice);
                }
            }
        }

        /// <summary>
        /// Any conversion failure, such as an empty string when no digits were found or a number
        /// above 32767, yields an empty type name instead of an exception.
        /// </summary>
        private string GetDeviceTypeName(string deviceID)
        {
            string deviceName = string.Empty;
            try
            {
                var rasconvert = Convert.ToInt16(deviceID);
                deviceName = DirisValueCommonUtilityFunctions.GetRASDeviceTypeFromDeviceId(rasconvert);
            }
            catch (Exception)
            {
            }

            return deviceName;
        }

        /// <summary>
        /// Reads 32 three-word entries (words 0–1 the ID, word 2 the address) and drops entries
        /// with address 0. It then adds to ConflictedDevices each entry whose address also appears
        /// on another entry. For example, entries with addresses 5, 5 and 7 add both address-5
        /// entries but not the 7.
        /// </summary>
        private static void GetConflictedDeviceList(ushort[] regsRecords, CAutoDetectionDevices sectionContent)
        {
            List<CConflictedDevice> conflictDevices = new List<CConflictedDevice>();
            for (int i = 0; i < CONFLICTED_DEVICE_DATA_LEN; i += HEADER_SIZE)
            {
                CConflictedDevice conflictedDevice = new CConflictedDevice();
                conflictedDevice.DeviceAddress = regsRecords[i + 2];
                ushort[] deviceName = new ushort[2];
                Array.Copy(regsRecords, i, deviceName, 0, 2);
                conflictedDevice.DeviceID = DirisValueCommonUtilityFunctions.GetStringFromHexValue(deviceName);
                if (conflictedDevice.DeviceAddress != 0)
                    conflictDevices.Add(conflictedDevice);
            }

            conflictDevices.ForEach(z =>
            {
                // y != z compares references, so two separate entries conflict even when their ID
                // and address are identical.
                if (conflictDevices.Where(y => y != z).Any(x => x.DeviceAddress == z.DeviceAddress))
                    sectionContent.ConflictedDevices.Add(z);
            }
            );
        }

        /// <summary>
        /// Unlocks, writes 1 to the command register and waits 60 s. It then polls the status
        /// register every 5 s, up to 90 times, until it reads startScanValue (4) or
        /// completedScanValue (0). After that it waits 2 s, unlocks again, writes 2 to the command
        /// register, waits 2 s and pages through the results. At most about 60 + 90 × 5 = 510 s
        /// pass before the second command. A status that never reaches 4 or 0, or a null status
        /// read, returns CMD_PROTOCOL_ERROR.
        /// </summary>
        private ICmdResult ScanDeviceDetection(string s_dev_name, ServiceCfg Cfg, ProtocolModBus.ProtocolModBus protocolModBus, ServiceModBusCfg serviceModbusCfg)
        {
            
            ICmdResult result = null;
            ushort[] registers = new ushort[1];
            int startScanValue = 4;
            int completedScanValue = 0;
            CAutoDetectionDevices sectionContent = m_serviceValue as CAutoDetectionDevices;
            sectionContent.Devices = new List<CAutoDetectionDevice>();

            result = UnlockRegister(s_dev_name, serviceModbusCfg, m_serviceValue, protocolModBus);
            if (result != null && result.Success)
            {
                registers[0] = 0x1;
                result = protocolModBus.Write(s_dev_name, serviceModbusCfg, this.m_AutoDetectionCommand, registers);
                Thread.Sleep(60000);
                if (result != null && result.Success)
                {
                    //To check the status of auto detection
                    registers = protocolModBus.ReadOperation(this.m_AutoDetectionStatus, 0x1);
                    int retries = 90;
                    while (registers != null && registers[0] != startScanValue && registers[0] != completedScanValue && retries > 0)
                    {
                        Thread.Sleep(5000);
                        registers = protocolModBus.ReadOperation(this.m_AutoDetectionStatus, 0x1);
                        retries--;
                    }

                    if (result != null && result.Success && registers != null && (registers[0] == startScanValue || registers[0] == completedScanValue))
                    {
                        Thread.Sleep(2000);

                        result = UnlockRegister(s_dev_name, serviceModbusCfg, m_serviceValue, protocolModBus);
                        if (result != null && result.Success)
                        {
                            // Reuses the one-word array returned by the status read to send
                            // command 2.
                            registers[0] = 0x2;
                            result = protocolModBus.Write(s_dev_name, serviceModbusCfg, this.m_AutoDetectionCommand, registers);
                            Thread.Sleep(2000);
                        }
                        // If the second unlock fails, its failed result skips both the command
                        // write and the paging.
                        if (result != null && result.Success)
                            result = GetScanDeviceData(s_dev_name, protocolModBus, serviceModbusCfg, sectionContent);
                        if (result != null && result.Success)
                            result = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
                        else
                            result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, CmdResult.ECmdResult.CMD_PROTOCOL_ERROR);
                    }
                    else
                    {
                        result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, CmdResult.ECmdResult.CMD_PROTOCOL_ERROR);
                    }
                }
                else
                {
                    result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, CmdResult.ECmdResult.CMD_PROTOCOL_ERROR);
                }
            }
            else
            {
                result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, CmdResult.ECmdResult.CMD_PROTOCOL_ERROR);
            }

            return result;
        }
        #endregion

        #region Write Data
        /// <summary>
        /// If IsDoAutoDetection is false, returns OK with the given value and sends nothing to the
        /// device. If IsSendNewAddressRequired is also set, new addresses are sent first and a scan
        /// follows; otherwise a scan runs at once. A value that is not a CAutoDetectionDevices
        /// leaves result null, and null is returned.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] regs;
            List<CAutoDetectionDevice> listOfDevices = new List<CAutoDetectionDevice>();

            ProtocolModBus.ProtocolModBus protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceModbusCfg = service as ServiceModBusCfg;
            CAutoDetectionDevices sectionContent = value as CAutoDetectionDevices;

            if (sectionContent != null)
            {
                if (sectionContent.IsDoAutoDetection)
                {
                    if (sectionContent.IsSendNewAddressRequired)
                    {
                        listOfDevices = sectionContent.Devices;
                        // A null or empty list fails without touching the device. A non-empty list
                        // with no device marked ToUpdate writes nothing and goes straight to the
                        // scan.
                        if (listOfDevices != null && listOfDevices.Count > 0)
                        {
                            result = UnlockRegister(s_dev_name, service, value, protocol);
                            if (result != null && result.Success)
                            {
                                var listToUpdate = listOfDevices.Where(device => device.ToUpdate).ToList();
                                bool allWritten = true;
                                foreach (var item in listToUpdate)
                                {
                                    // Each record is three words sent to the address-set register:
                                    // the two-word device ID parsed from its hex string, then the
                                    // new address.
                                    regs = new ushort[3];
                                    var temp = DirisValueCommonUtilityFunctions.GetHexFromStringValue(item.DeviceID);
                                    regs[0] = temp[0];
                                    regs[1] = temp[1];
                                    regs[2] = (ushort)item.DeviceAddress;
                                    result = protocolModBus.Write(s_dev_name, serviceModbusCfg, this.m_AddressSetAddress, regs);
                                    // A failed write only clears allWritten and the loop goes on,
                                    // so every marked device is still tried before the overall
                                    // result fails.
                                    if (result == null || !result.Success)
                                        allWritten = false;
                                    // Pauses 500 ms after each address write, whether it succeeded
                                    // or not.
                                    Thread.Sleep(500);
                                }

                                result = allWritten ? (ICmdResult)new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue) : new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, CmdResult.ECmdResult.CMD_PROTOCOL_ERROR);

                                if (result != null && result.Success)
                                {
                                    // The scan after the address writes rebuilds the device list,
                                    // so the returned value shows what the device reports after
                                    // those writes.
                                    result = ScanDeviceDetection(s_dev_name, this.Cfg, protocolModBus, serviceModbusCfg);
                                }
                                else
                                {
                                    result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, CmdResult.ECmdResult.CMD_PROTOCOL_ERROR);
                                }
                            }
                            else
                            {
                                result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, CmdResult.ECmdResult.CMD_PROTOCOL_ERROR);
                            }
                        }
                        else
                        {
                            result = new CmdResult(s_dev_name, serviceModbusCfg.ServiceName, CmdResult.ECmdResult.CMD_PROTOCOL_ERROR);
                        }
                    }
                    else
                    {

                        result = ScanDeviceDetection(s_dev_name, this.Cfg, protocolModBus, serviceModbusCfg);
                    }
                }
                else
                {
                    result = new CmdResultOK(s_dev_name, service.ServiceName, sectionContent);
                }
            }

            return result;
        }

        #endregion
        #endregion
    }
}
