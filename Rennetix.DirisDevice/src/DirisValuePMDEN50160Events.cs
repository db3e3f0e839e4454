/*
 * Reads a paged event log from a Modbus device. Each pass writes a command index to the command
 * area, reads a header giving the next index, the record count and the record size, then reads
 * that many records from the data area and turns each record into a list of values using the
 * device's frame service configs. The loop stops when a page is empty, when a page is shorter than
 * the configured data number, when a record matches the caller's key, or when a read fails. The
 * service config list is built lazily on the first read and then reused; it comes from the EN50160
 * events-in-progress frame, or from the inrush frame if the first gives no configs.
 */
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.DCSDataAccessLayer;
using Rennetix.Protocol;
using Rennetix.Services;
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using Rennetix.Modules;
using Ixvetia.Framework.Extension;

namespace Rennetix.DirisDevice
{

    /// <summary>
    /// Each converted record becomes one CValueList, keyed by its first seven values and added to
    /// the service value's ValueList.
    /// </summary>
    public class DirisValuePMDEN50160Events : DeviceValue
    {
        protected const string XML_ATTR_ADDRESS_COMMAND_AREA = "AddressCommandArea";
        protected const string XML_ATTR_ADDR_HEADER_AREA = "AddressHeaderArea";
        protected const string XML_ATTR_ADDR_DATA_AREA = "AddressDataArea";
        protected const string XML_ATTR_LENGTH = "Length";
        protected const string XML_ATTR_DATA_NUMBER = "DataNumber";
        protected const string XML_ATTR_ADDRESS_SYSTEM_ALARM_TYPE = "AddressSystemAlarmType";

        /// <summary>
        /// Register addresses and counts taken from the XML node; they stay 0 when the node is
        /// null.
        /// </summary>
        ushort _commandArea;
        ushort _headerArea;
        ushort _dataArea;
        ushort _length;
        ushort _dataNumber;

        const ushort SYSTEM_ALARM_SETTINGS_OCCURANCES_OFFSET = 10;
        /// <summary>
        /// Sent as the first command word on the first pass only; later passes send the index the
        /// device returned in header word 0.
        /// </summary>
        const ushort FIRST_DATA_VALUE = 0xFFFF;

        /// <summary>
        /// Four header registers are read, but only words 0 to 2 (next index, record count, record
        /// size) are used.
        /// </summary>
        const ushort HEADER_SIZE = 4;
        const ushort COMMAND_SIZE = 1;

        const string IEN50160EventsInProgress = "IEN50160EventsInProgressFrame";
        const string IInrushEventsInProgress = "IInrushEventsInProgressFrame";

        internal const string LogEvents = "IEN50160Events";

        /// <summary>
        /// Stays null until CreateServiceList runs; after that it holds the configs in register
        /// order and is reused on every read.
        /// </summary>
        List<ServiceModBusFrameCfgAG> _serviceList;

        /// <summary>
        /// When a node is given, all five attributes must be present: Attribute returns null for a
        /// missing one, and reading .Value then throws.
        /// </summary>
        public DirisValuePMDEN50160Events(XElement xmlNodeParam)
        {
            m_serviceValue = new CValueList();
            if (xmlNodeParam != null)
            {
                _length = xmlNodeParam.Attribute(XML_ATTR_LENGTH).Value.To<ushort>();
                _dataNumber = xmlNodeParam.Attribute(XML_ATTR_DATA_NUMBER).Value.To<ushort>();
                _commandArea = xmlNodeParam.Attribute(XML_ATTR_ADDRESS_COMMAND_AREA).Value.To<ushort>();
                _headerArea = xmlNodeParam.Attribute(XML_ATTR_ADDR_HEADER_AREA).Value.To<ushort>();
                _dataArea = xmlNodeParam.Attribute(XML_ATTR_ADDR_DATA_AREA).Value.To<ushort>();
            }
        }

        /// <summary>
        /// Clears the previous list first, so the result holds only this call's records. When param
        /// is a CKeyParam, reading stops at the first record whose key equals param's Key, so a
        /// caller can pass the newest key it already has and get only newer records.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdResult;
            ushort[] regsData;
            ushort[] regsHeader;
            bool isEnd = false;
            bool isFailed = false;
            ushort nbDataInFirstFrame = 0;
            ushort sizeDataInFirstFrame = 0;
            CKeyParam key = param as CKeyParam;
            // Two-word command: the index to fetch, then 0.
            ushort[] commandIndex = new ushort[] { FIRST_DATA_VALUE, 0 };
            var protocolModbus = Protocol as ProtocolModBus.ProtocolModBus;
            var modbusCfg = Cfg as ServiceModBusCfg;
            var serviceValue = m_serviceValue as CValueList;

            if (modbusCfg != null)
            {
                serviceValue.ServiceName = LogEvents;

                // Create ServiceMap
                CreateServiceList();

                serviceValue.ValueList.Clear();
                do
                {
                    // Command Index
                    cmdResult = protocolModbus.Write(s_dev_name, modbusCfg, _commandArea, commandIndex);
                    // A null write result counts as success, so the header is still read.
                    isFailed = cmdResult == null ? false : !cmdResult.Success;
                    if (!isFailed)
                    {
                        // Read header
                        regsHeader = protocolModbus.ReadOperation(_headerArea, HEADER_SIZE);
                        isFailed = regsHeader == null || regsHeader.Length == 0;
                        if (!isFailed)
                        {
                            commandIndex[0] = regsHeader[0];
                            nbDataInFirstFrame = regsHeader[1];
                            sizeDataInFirstFrame = regsHeader[2];
                            isEnd = nbDataInFirstFrame <= 0;
                            if (!isEnd)
                            {
                                // Read Data
                                regsData = protocolModbus.ReadOperation(_dataArea, (ushort)(nbDataInFirstFrame * sizeDataInFirstFrame));
                                isFailed = regsData == null || regsData.Length == 0;
                                if (!isFailed)
                                {
                                    // Steps through the buffer one record at a time, so
                                    // recordIndex is always the first register of a record.
                                    for (int recordIndex = 0; recordIndex < regsData.Length && isEnd == false; recordIndex += sizeDataInFirstFrame)
                                    {
                                        // Each config reads its own field from the slice that
                                        // begins at the current record.
                                        var item = _serviceList.Select(innerItem => ConvertToValueAG(regsData.Skip(recordIndex).ToArray(), innerItem)).ToList<IValue>();
                                        var value = new CValueList(item.ToList(), CreateKey(item));
                                        // With no CKeyParam, key?.Key is null. The matching record
                                        // and all records after it in the page are left out.
                                        isEnd = key?.Key == CreateKey(item);
                                        if (!isEnd)
                                        {
                                            serviceValue.ValueList.Add(value);
                                        }
                                    }
                                    // A page with fewer records than _dataNumber is the last one.
                                    // For example, with _dataNumber 10, a header count of 4 ends
                                    // the loop.
                                    isEnd = isEnd || nbDataInFirstFrame < _dataNumber;
                                }
                            }
                        }
                    }
                } while (isEnd == false && isFailed == false);
            }

            // Failure is reported only if nothing was collected; records gathered before a failed
            // page are still returned as OK.
            if (isFailed && (serviceValue.ValueList.Count == 0))
                cmdResult = new CmdResult(s_dev_name, Cfg.FinalServiceName, (int)eCmdResult.FAILED_TO_READ_CIRCUIT_BREAKER_LOAD, @"Unable to read the data");
            else
                cmdResult = new CmdResultOK(s_dev_name, Cfg.FinalServiceName, ServiceValue);
            return cmdResult;
        }

        /// <summary>
        /// Does nothing, so values change only through ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null) { }

        /// <summary>
        /// Because the service list is ordered by RelativeStartAddress, these are the first seven
        /// fields in register order, joined by the framework's ToString(".") extension.
        /// </summary>
        private string CreateKey(List<IValue> values)
        {
            return values.Take(7).Select(item => item.Value).ToList().ToString(".");
        }

        private void CreateServiceList()
        {
            // ToList never returns null, so once this has run the list is never rebuilt, even when
            // it is empty.
            if (_serviceList == null)
            {
                var frameManager = BaseDevice.Frames as FrameManager;

                // Generate IEN50160EventsInProgress Map
                var frameName = frameManager.CurrentFrames.FirstOrDefault(item => item.ServiceName == IEN50160EventsInProgress)?.Name;
                _serviceList = BaseDevice.Services
                                                .Where(item => item.Cfg is ServiceModBusFrameCfgAG)
                                                .Select(item => item.Cfg)
                                                .Cast<ServiceModBusFrameCfgAG>()
                                                    .Where(item => ((ServiceModBusFrameCfg)item).Frame == frameName && item.FinalServiceName != "IEN50160EventStatus")
                                                        .OrderBy(item => ((ServiceModBusFrameCfg)item).RelativeStartAddress)
                                                        .ToList();

                // Generate IInrushEventsInProgress Map
                if (_serviceList == null || _serviceList.Any() == false)
                {
                    frameName = frameManager.CurrentFrames.FirstOrDefault(item => item.ServiceName == IInrushEventsInProgress)?.Name;
                    _serviceList = BaseDevice.Services
                                                .Where(item => item.Cfg is ServiceModBusFrameCfgAG)
                                                .Select(item => item.Cfg)
                                                .Cast<ServiceModBusFrameCfgAG>()
                                                     .Where(item => ((ServiceModBusFrameCfg)item).Frame == frameName && item.FinalServiceName != "IEN50160InrushStatus")
                                                        .OrderBy(item => ((ServiceModBusFrameCfg)item).RelativeStartAddress)
                                                        .ToList();
                }
            }
        }

        private CValueAG ConvertToValueAG(ushort[] regsData, ServiceModBusFrameCfgAG modBusFrameCfg)
        {
            CValueAG cValue = new CValueAG();
            // RelativeStartAddress is 1-based within the record. For example, a value of 3 skips
            // two registers and decodes from the third.
            ModBusValueAG modBusValue = new ModBusValueAG() { ValueAsRegisters = regsData.Skip(modBusFrameCfg.RelativeStartAddress - 1).ToArray() };
            modBusValue.Initialize(modBusFrameCfg.Unit, modBusFrameCfg.Scale, modBusFrameCfg.Type, modBusFrameCfg.Encoding);
            // The value's name comes from the config's FinalServiceName, so each field in a record
            // can be found by service name.
            cValue.Initialize(modBusValue.Value, modBusValue.DefaultUnit, modBusFrameCfg.Type, modBusFrameCfg.FinalServiceName);
            return cValue;
        }

    }
}
