/*
 * Collects the dates of event curves stored on a Modbus device within a time window, paging
 * through the device's date list. Each page is read by writing a start and end date and then
 * reading a count followed by up to ten 4-register dates. The newest date kept on a page becomes
 * the start of the next window. The kept 4-register dates go to the cache, and UpdateServiceValue
 * turns such a list into DateTime values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rennetix.Device;
using Rennetix.Manager;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public abstract class DirisValueEventCurvesDates : DeviceValue
    {
        /// <summary>
        /// A page holds at most ten dates; a full page means more may follow, and 41 registers
        /// cover the count plus ten dates.
        /// </summary>
        private const ushort DATE_SIZE = 4;
        private const ushort MAX_DATES_PER_READ = 10;
        private const ushort CURVE_DATE_COUNT = 41;

        public abstract ushort BeginDatePtr { get; }
        public abstract ushort CurvesDatesCountPtr { get; }

        /// <Summary>
        /// Constructor of <see cref="DirisValueEventCurvesDates"/>
        /// </Summary>
        public DirisValueEventCurvesDates()
        {
            m_protoValue = new ProtocolModBus.ModBusValueList();
            m_serviceValue = new CEventCurvesDates();
        }

        /// <Summary>
        /// Update Value of <see cref="CEventCurvesDates"/>
        /// This method convert <see cref="ProtocolValue"/> to <see cref="ServiceValue"/>
        /// It's mandatory for read or write value because device channel return <see cref="ProtocolValue"/> in raw data
        /// </Summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            var protoCurvesDates = m_protoValue as ProtocolModBus.ModBusValueList;
            var servCurvesDates = m_serviceValue as CEventCurvesDates;
            var servCurvesDatesList = new List<DateTime>();

            servCurvesDates.CurvesDates.Clear();
            foreach (var dates in protoCurvesDates.ValueAsRegisters)
            {                
                servCurvesDatesList.Add(
                    ProtocolModBus.ModBusVariableConversion.DateConversionTableToValue(dates)
                );
            }

            // The cached list keeps the order in which dates were read, so the dates are sorted
            // ascending here.
            servCurvesDates.CurvesDates = servCurvesDatesList
                                            .OrderBy(d => d)
                                            .ToList();
        }

        /// <summary>
        /// Command for service
        /// </summary>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmd_result = null;
            CEventValue seek = param as CEventValue;
            var dateCmd = new ushort[8];
            ushort[] nbCurve = null;
            List<ushort[]> nbCurveFiltered = new List<ushort[]>();

            ulong dateMin, dateMax;
            var lastDate = 0UL;
            var registerWithMaxDate = 0;

            var proto = Protocol as ProtocolModBus.ProtocolModBus;
            var actualRet = 0;

            // Without a seek value the search covers every date, from 0 to UInt64.MaxValue
            // milliseconds.
            if (seek != null)
            {
                dateMin = (ulong)seek.Date.Subtract(new DateTime(2000, 1, 1)).TotalMilliseconds;
                dateMax = (ulong)seek.Date.Add(seek.Duration).Subtract(new DateTime(2000, 1, 1)).TotalMilliseconds;
            }
            else
            {
                dateMin = 0;
                dateMax = UInt64.MaxValue;
            }

            // DateMin shall be between 0x0001 and 0xFFFF FFFF FFFF and anyway casting to UInt16
            // retrun max date ~ 193 dates
            var result = ModBusVariableConversion.DateConversionValueToTable(Math.Max(dateMin, 0x0001));
            // The written start is at least 1, so a zero minimum becomes 1 ms.
            result.CopyTo(dateCmd, 0);

            // DateMax shall be between 0x0001 and 0xFFFF FFFF FFFF and anyway casting to UInt16
            result = ModBusVariableConversion.DateConversionValueToTable(dateMax);
            result.CopyTo(dateCmd, 4);

            do
            {
                // Each pass writes the current window and reads one page; after each page the
                // start in dateCmd moves forward while the end stays fixed.
                cmd_result = proto.Write(s_dev_name, Cfg as ServiceModBusCfg, BeginDatePtr, dateCmd);

                if (cmd_result != null && cmd_result.Success)
                {
                    nbCurve = proto.ReadOperation(CurvesDatesCountPtr, CURVE_DATE_COUNT);

                    if (nbCurve != null)
                    {
                        actualRet = nbCurve[0];
                        registerWithMaxDate = actualRet;
                        // pageStart is the newest date kept before this page, so a date repeated
                        // at the page boundary is not added twice.
                        var pageStart = lastDate;
                        for (int i = 0; i < actualRet; i++)
                        {
                            var currentDate = ProtocolModBus.ModBusVariableConversion.DateConversionTableToValue(
                                nbCurve.Skip(1 + i * 4)
                                    .Take(4)
                                    .ToArray()
                                );

                            var currentDateMS = (ulong)currentDate.Subtract(new DateTime(2000, 1, 1)).TotalMilliseconds;
                            // Both bounds are exclusive: a date equal to dateMin or dateMax is
                            // dropped.
                            if (currentDateMS > dateMin && currentDateMS > pageStart && currentDateMS < dateMax)
                            {
                                nbCurveFiltered.Add(nbCurve
                                                    .Skip(1 + i * 4)
                                                    .Take(4)
                                                    .ToArray()
                                );

                                if (lastDate < currentDateMS)
                                {
                                    lastDate = currentDateMS;
                                    registerWithMaxDate = i + 1;
                                }
                            }
                        }
                        // DateMax shall be between 0x0001 and 0xFFFF FFFF FFFF and anyway casting to UInt16
                        result = nbCurve.Skip(1 + 4 * (registerWithMaxDate-1)).Take(4).ToArray();
                        // The next window starts at the newest kept date. For example, if that
                        // date is at i = 6, registerWithMaxDate is 7 and registers 25 to 28 are
                        // copied. If nothing was kept, registerWithMaxDate stays at the page count
                        // and the page's last date is used.
                        result.CopyTo(dateCmd, 0);
                    }
                    else
                    {
                        // A failed page read ends the loop, and because cmd_result is null the
                        // method returns null.
                        cmd_result = null;
                    }
                }
                else
                {
                    nbCurve = null;
                }
            }
            while (actualRet >= MAX_DATES_PER_READ && nbCurve != null);

            // The filtered dates reach the cache only when the last write succeeded; they are
            // stored as raw 4-register arrays in read order.
            if (cmd_result != null && cmd_result.Success)
            {
                SingManager.Instance.CacheMgr.UpdateService(s_dev_name, Cfg.FinalServiceName, nbCurveFiltered);

                cmd_result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }

            return cmd_result;
        }

      

    }
}
