/*
 * Reads diagnostic event records in request/response steps. A request code is written to register
 * area R1Area, and after a fixed delay a 122-register block is read from R2Area and decoded into
 * CDiagnosticEvent entries. The constructor takes both addresses from XML attributes.
 * ReadServiceForced hands the stored configuration and protocol to ReadForced, which fills the
 * CDiagnosticEvents service value itself, so UpdateServiceValue is left empty. Without a parameter
 * it starts at the first event and keeps requesting further batches while each holds eight
 * records. A CDiagnosticEventsParam lets the caller pick the start position, a filter and a read
 * budget. Each read blocks the calling thread for several seconds.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueDiagnosticEventsATySp : DirisValueHistory
    {

        /// <summary>
        /// This constant is an Attribute for AddressR1Area
        /// </summary>
        public const string XML_ATTR_ADDRESSR1AREA = "AddressR1Area";

        /// <summary>
        /// This constant is an Attribute for AddressR2Area
        /// </summary>
        public const string XML_ATTR_ADDRESSR2AREA = "AddressR2Area";

        // begin array in parameter mod bus 
        private ushort m_R1Area;
        // begin array out parameter mod bus
        private ushort m_R2Area;

        /// <summary>
        /// Code written to R1Area to request records from the start.
        /// </summary>
        private  const ushort FIRST_DATA_VALUE = 1;
        /// <summary>
        /// Code written to R1Area to request the batch following the one just read.
        /// </summary>
        private const ushort NEXT_DATA_VALUE = 65534;

        /// <summary>
        /// Event timestamps are millisecond counts from this moment, which has
        /// DateTimeKind.Unspecified.
        /// </summary>
        private static DateTime DATETIMEOF2000 = new DateTime(2000, 01, 01, 0, 0, 0);
        /// <summary>
        /// One read covers 2 leading words plus 8 records of 15 words: 2 + 8 × 15 = 122.
        /// </summary>
        private const ushort EVENT_DATA_LEN = 122;
        /// <summary>
        /// A batch holding exactly this many records is treated as full, so a further batch may be
        /// requested.
        /// </summary>
        private const ushort MAX_EVENT_RECORD_COUNT = 8;
        /// <summary>
        /// Used as the 15-register stride from one record to the next.
        /// </summary>
        private const ushort HEADER_SIZE = 15;


        /// <summary>
        /// A missing attribute, or one that is not a ushort, only writes a debug message and leaves
        /// the address at 0. A failed TryParse also sets its out field to 0.
        /// </summary>
        public DirisValueDiagnosticEventsATySp(XElement xml_node_param)
            : base()
        {
            m_serviceValue = new CDiagnosticEvents();
            m_protoValue = new ModBusValueList();
            if (xml_node_param != null)
            {
                XAttribute attrib = xml_node_param.Attribute(XML_ATTR_ADDRESSR1AREA);
                if (attrib != null)
                {
                    if (!UInt16.TryParse(attrib.Value, out m_R1Area))
                    {
                        System.Diagnostics.Debug.Write(
                            string.Format("DirisValueDiagnosticEventsATySp ctor: unable to get {0} attribute of {1}",
                            XML_ATTR_ADDRESSR1AREA, xml_node_param.Name.LocalName));
                    }
                }
                else
                {
                    System.Diagnostics.Debug.Write(
                        string.Format("DirisValueDiagnosticEventsATySp ctor: unable to find a {0} attribute in {1}",
                        XML_ATTR_ADDRESSR1AREA, xml_node_param.Name.LocalName));
                }

                attrib = xml_node_param.Attribute(XML_ATTR_ADDRESSR2AREA);
                if (attrib != null)
                {
                    if (!UInt16.TryParse(attrib.Value, out m_R2Area))
                    {
                        System.Diagnostics.Debug.Write(
                            string.Format("DirisValueDiagnosticEventsATySp ctor: unable to get {0} attribute of {1}",
                            XML_ATTR_ADDRESSR2AREA, xml_node_param.Name.LocalName));
                    }
                }
                else
                {
                    System.Diagnostics.Debug.Write(
                        string.Format("DirisValueDiagnosticEventsATySp ctor: unable to find a {0} attribute in {1}",
                        XML_ATTR_ADDRESSR2AREA, xml_node_param.Name.LocalName));
                }
            }
            else
                System.Diagnostics.Debug.Write("DirisValueDiagnosticEventsATySp ctor:config value is null");
            
            // ReadForced uses these properties, not the fields, so setting the properties later
            // overrides the XML addresses.
            this.R1Area = m_R1Area;
            this.R2Area = m_R2Area;
        }

        ///<summary>
        ///public property depengd on AddressR1Area
        ///</summary>

        public ushort R1Area { get; set; }
        
        /// <summary>
        /// public property depends on AddressR2Area
        /// </summary>
        public ushort R2Area { get; set; }

        /// <summary>
        /// No device check is made: the service is always reported as available.
        /// </summary>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            return true;
        }

        /// <summary>
        /// Example: 86,400,000 ms gives 2000-01-02 00:00:00.
        /// </summary>
        public static DateTime DateTimeFromMiliSecondsSince2000(double miliseconds)
        {
            DateTime dateTime = DATETIMEOF2000;
            dateTime = dateTime.AddMilliseconds(miliseconds);

            return dateTime;
        }

        /// <summary>
        /// Delegates to ReadForced with this value's own configuration and its protocol cast to
        /// ProtocolModBus.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            return this.ReadForced(s_dev_name, this.Cfg, this.Protocol as ProtocolModBus.ProtocolModBus, param);
        }

        /// <summary>
        /// Returns CmdResultOK carrying the service value once the first write succeeds, whatever
        /// the later reads return. If that write fails, its own result is returned, which may be
        /// null.
        /// </summary>
        public ICmdResult ReadForced(string s_dev_name, ServiceCfg Cfg, ProtocolModBus.ProtocolModBus protocolModBus, object eventParam)
        {
            ICmdResult writeCmdResult = null;
            ushort[] firstReg = new ushort[1];
            ushort[] nxtReg = new ushort[2];
            ushort[] nbrOfEvent;
            const int maxRecords = (int)MAX_EVENT_RECORD_COUNT;
            bool recordFilled = false;
            int noOfRecords = 0;
            double currdate = 0;

            ProtocolModBus.ServiceModBusCfg serviceModBusCfg = Cfg as ProtocolModBus.ServiceModBusCfg;

            CDiagnosticEvents cDiagEvents = this.m_serviceValue as CDiagnosticEvents;
            // The event list is replaced on every call, so events from a previous call are
            // dropped.
            cDiagEvents.Events = new List<CDiagnosticEvent>();
            CDiagnosticEvent cDiagEvent = null;
            
            CDiagnosticEventsParam cDiaEventsParam = eventParam as CDiagnosticEventsParam;

            if (cDiaEventsParam == null)
            {
                firstReg[0] = FIRST_DATA_VALUE;
                writeCmdResult = protocolModBus.Write(s_dev_name, serviceModBusCfg,
                    R1Area, firstReg);

                if (writeCmdResult != null && writeCmdResult.Success)
                {
                    do
                    {
                        // Every read of R2Area in this branch is preceded by a 4-second wait.
                        Thread.Sleep(4000);
                        nbrOfEvent = protocolModBus.ReadOperation(R2Area,
                            EVENT_DATA_LEN, 
                                null);

                        // A null read sets the count to 0, which ends the loop through its while
                        // condition.
                        if (nbrOfEvent != null)
                        {
                            // Word 0 holds the record count. Records start at word 2, and word 1
                            // is not decoded.
                            noOfRecords = nbrOfEvent[0];

                            // Example: count 3 gives cnt = 2, 17, 32, then 47 ≥ 45 stops, so three
                            // records are read. With count 8 the last record starts at 107 and
                            // ends at word 121, the final word read. Count 0 adds nothing.
                            for (int cnt = 2; cnt < noOfRecords * 15; cnt += (int)HEADER_SIZE)
                            {
                                cDiagEvent = new CDiagnosticEvent();

                                cDiagEvent.EventID = (DiagnosticEventId)nbrOfEvent[cnt];
                                cDiagEvent.EventType = (DiagnosticEventType)nbrOfEvent[cnt + 1];
                                cDiagEvent.EventSeverity = (DiagnosticEventSeverity)nbrOfEvent[cnt + 2];
                                cDiagEvent.EventStatus = (DiagnosticEventStatus)nbrOfEvent[cnt + 3];

                                var dateWord1 = Convert.ToUInt16(nbrOfEvent[cnt + 4]);
                                var dateWord2 = Convert.ToUInt16(nbrOfEvent[cnt + 5]);
                                var dateWord3 = Convert.ToUInt16(nbrOfEvent[cnt + 6]);
                                var dateWord4 = Convert.ToUInt16(nbrOfEvent[cnt + 7]);

                                // Four words form a 64-bit millisecond count, most significant
                                // first. Example: words {0, 0, 1, 0} give 65,536 ms, which is
                                // 2000-01-01 00:01:05.536.
                                currdate = ((ulong)dateWord1 << 48) + ((ulong)dateWord2 << 32) + ((ulong)dateWord3 << 16) + dateWord4;
                                cDiagEvent.HistoryDateTime = DateTimeFromMiliSecondsSince2000(currdate);
                                // Duration is a two-word millisecond value. Value1 and Value2 are
                                // two-word values truncated to int.
                                cDiagEvent.Duration = TimeSpan.FromMilliseconds(new TwoWordsModBusValue(nbrOfEvent[cnt + 8], nbrOfEvent[cnt + 9]).DoubleValue);
                                cDiagEvent.Cause = (int)nbrOfEvent[cnt + 10];
                                cDiagEvent.Value1 = (int)new TwoWordsModBusValue(nbrOfEvent[cnt + 11], nbrOfEvent[cnt + 12]).DoubleValue;
                                cDiagEvent.Value2 = (int)new TwoWordsModBusValue(nbrOfEvent[cnt + 13], nbrOfEvent[cnt + 14]).DoubleValue;

                                cDiagEvents.Events.Add(cDiagEvent);
                            }
                            // A batch with fewer than 8 records ends the loop. Exactly 8 writes
                            // the next-batch code and reads again. A count above 8 also ends the
                            // loop, through the while condition.
                            recordFilled = noOfRecords < maxRecords;

                            if (!recordFilled)
                            {
                                firstReg[0] = NEXT_DATA_VALUE;
                                writeCmdResult = protocolModBus.Write(s_dev_name, serviceModBusCfg,
                                    R1Area, firstReg);

                            }
                        }
                        else
                            noOfRecords = 0;


                    } while (!recordFilled && noOfRecords == maxRecords);

                    writeCmdResult = new CmdResultOK(s_dev_name,
                        Cfg.ServiceName, ServiceValue);
                }
            }
            else
            {
                // The request writes two registers: the position code and the filter option.
                nxtReg[0] = cDiaEventsParam.PositionIndex == EventPositionIndex.FirstEvent ? FIRST_DATA_VALUE : NEXT_DATA_VALUE;
                nxtReg[1] = (ushort)cDiaEventsParam.FilteringOption;
                // The budget is decremented after each read. The do-while always reads at least
                // once, so a budget of 0 or less still gives exactly one read.
                int noOfReads = cDiaEventsParam.NoOfReads;

                writeCmdResult = protocolModBus.Write(s_dev_name, serviceModBusCfg,
                    R1Area, nxtReg);

                if (writeCmdResult != null && writeCmdResult.Success)
                {
                    do
                    {
                        Thread.Sleep(5000);
                       
                        nbrOfEvent = protocolModBus.ReadOperation(R2Area,  EVENT_DATA_LEN,  null);
                        noOfReads--;
                       
                        if (nbrOfEvent != null)
                        {                           
                            int adjDuration = 10;

                            // While either of the first two words reads 65535, the read is
                            // repeated after another 5 s, at most 10 more times.
                            while (nbrOfEvent != null && (nbrOfEvent[0] == 65535 || nbrOfEvent[1] == 65535) && adjDuration > 0)
                            {
                                Thread.Sleep(5000);
                                nbrOfEvent = protocolModBus.ReadOperation(R2Area, EVENT_DATA_LEN, null);
                                adjDuration--;
                            }

                            // If the words still read 65535, or the read became null, the count is
                            // set to 0. No events are added and the loop ends.
                            if (nbrOfEvent != null && nbrOfEvent[0] != 65535 && nbrOfEvent[1] != 65535)
                            {
                                noOfRecords = nbrOfEvent[0];

                                for (int cnt = 2; cnt < noOfRecords * 15; cnt += (int)HEADER_SIZE)
                                {
                                    cDiagEvent = new CDiagnosticEvent();

                                    cDiagEvent.EventID = (DiagnosticEventId)nbrOfEvent[cnt];
                                    cDiagEvent.EventType = (DiagnosticEventType)nbrOfEvent[cnt + 1];
                                    cDiagEvent.EventSeverity = (DiagnosticEventSeverity)nbrOfEvent[cnt + 2];
                                    cDiagEvent.EventStatus = (DiagnosticEventStatus)nbrOfEvent[cnt + 3];

                                    var dateWord1 = Convert.ToUInt16(nbrOfEvent[cnt + 4]);
                                    var dateWord2 = Convert.ToUInt16(nbrOfEvent[cnt + 5]);
                                    var dateWord3 = Convert.ToUInt16(nbrOfEvent[cnt + 6]);
                                    var dateWord4 = Convert.ToUInt16(nbrOfEvent[cnt + 7]);

                                    currdate = ((ulong)dateWord1 << 48) + ((ulong)dateWord2 << 32) + ((ulong)dateWord3 << 16) + dateWord4;
                                    cDiagEvent.HistoryDateTime = DateTimeFromMiliSecondsSince2000(currdate);
                                    cDiagEvent.Duration = TimeSpan.FromMilliseconds(new TwoWordsModBusValue(nbrOfEvent[cnt + 8], nbrOfEvent[cnt + 9]).DoubleValue);
                                    cDiagEvent.Cause = (int)nbrOfEvent[cnt + 10];
                                    cDiagEvent.Value1 = (int)new TwoWordsModBusValue(nbrOfEvent[cnt + 11], nbrOfEvent[cnt + 12]).DoubleValue;
                                    cDiagEvent.Value2 = (int)new TwoWordsModBusValue(nbrOfEvent[cnt + 13], nbrOfEvent[cnt + 14]).DoubleValue;

                                    cDiagEvents.Events.Add(cDiagEvent);
                                }
                            }
                            else
                                noOfRecords = 0;

                            // Example: budget 3 with every batch full gives three reads and two
                            // next-batch writes. After the third read the budget is 0, so no
                            // further request is sent.
                            recordFilled = noOfReads <= 0;

                            // Each next-batch request sends the filter option again along with the
                            // next code.
                            if (!recordFilled && noOfRecords == maxRecords)
                            {
                                nxtReg[0] = NEXT_DATA_VALUE;
                                nxtReg[1] = (ushort)cDiaEventsParam.FilteringOption;
                                writeCmdResult = protocolModBus.Write(s_dev_name, serviceModBusCfg,
                                    R1Area, nxtReg);

                            }

                            // True exactly when the last processed batch held 8 records, including
                            // when the loop stopped because the budget ran out.
                            if (noOfRecords == maxRecords)
                                cDiagEvents.IsMoreDataAvailable = true;
                            else
                                cDiagEvents.IsMoreDataAvailable = false;
                        }
                        else
                            noOfRecords = 0;

                    } while (!recordFilled && noOfRecords == maxRecords);

                    writeCmdResult = new CmdResultOK(s_dev_name,
                        Cfg.ServiceName, ServiceValue);
                }
            }

            return writeCmdResult;
        }
        
        /// <summary>
        /// Intentionally empty, because ReadForced writes the service value directly.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }
    }
}
