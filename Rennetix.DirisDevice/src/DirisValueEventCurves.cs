/*
 * Reads event curves from a Modbus device in three steps: it writes a time window, reads the list
 * of curve dates found in it, and for each date writes a selection criterion and then reads that
 * curve's header and points. Each curve is kept as one register array made of the 25 header
 * registers followed by its points. MapHeader and MapCurve turn such an array into a CCurve, both
 * when the command result is built and when UpdateServiceValue rebuilds the service value. Derived
 * classes supply the register addresses and the scaling reference for each curve type.
 */
using System;
using System.Collections.Generic;
using Rennetix.Device;
using Rennetix.Manager;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.Services.Quality;
using Rennetix.ProtocolModBus;
using System.Linq;

namespace Rennetix.DirisDevice
{
    public abstract class DirisValueEventCurves : DeviceValue
    {

        /// <summary>
        /// Register counts per read: a 25-register header, up to 120 curve points, and a date list
        /// of 41 registers, which is one count register followed by ten 4-register dates.
        /// </summary>
        private const ushort CURVE_HEADER_LEN = 25;
        private const ushort CURVE_LEN = 120;
        private const ushort CURVE_DATE_COUNT = 41;
        private const ushort SEARCH_CURVE = 2;
        private const ushort SEARCH_WINDOW_WIDTH_IN_MS = 1;

        public abstract ushort BeginDatePtr { get; }
        public abstract ushort CurveHeaderPtr { get; }
        public abstract ushort CurvePtr { get; }
        public abstract ushort CurveDateCountPtr { get; }
        public abstract ushort BeginEvtCriterionPtr { get; }

        /// <summary>
        /// Held for the whole of ReadServiceForced so that the window write, criterion writes and
        /// reads of one request on this instance run as one sequence.
        /// </summary>
        private object _lockThis = new Object();

        /// <Summary>
        /// Constructor of <see cref="DirisValueEventCurves"/>
        /// </Summary>
        public DirisValueEventCurves()
        {
            // Service value --- comes from the command ReadServiceForced

            // Protocol value
            m_protoValue = new ModBusValueList();
        }

        #region Service Value for read
        /// <summary>
        /// Mapping of the header
        /// </summary>
        /// <param name="curve"></param>
        /// <returns></returns>
        protected virtual void MapHeader(ushort[] frame, CCurve curve)
        {
            // Start date comes from header registers 5 to 8, the duration in milliseconds from
            // registers 11 and 12, and the curve type from register 4; for example, a duration
            // value of 1500 gives a 1.5 s TimeSpan.
            curve.StartDate = ModBusVariableConversion.DateConversionTableToValue(
                                frame.Skip(
                                    DateUnixPositionDateStart
                                    ).Take(4).ToArray()
                            );

            curve.Duration = TimeSpan.FromMilliseconds(
                                    ModBusVariableConversion.UInt32ConversionTableToValue(
                                        frame.Skip(DateUnixPositionDuration).
                                        Take(2).
                                        ToArray()
                                        )
                                    );
            curve.Type = (CEventCurves.ECURVE_TYPE)frame[PositionCurveType];

        }
        /// <summary>
        /// Receives the whole frame, header included, together with the curve type read from
        /// register 4.
        /// </summary>
        protected abstract double ComputeRefFromType(CEventCurves.ECURVE_TYPE type, ushort[] regsCurveHdr);
        /// <summary>
        /// Mapping of curve
        /// </summary>
        /// <param name="curve"></param>
        /// <returns></returns>
        private void MapCurve(ushort[] frame, CCurve curve)
        {
            // Points start after the 25-register header, and their count comes from the size value
            // at header register 9, so a frame shorter than header plus size yields fewer points.
            double dRef = 0.0;

            //Extract the curve registers
            var regCurve = (
                    from curveItem in frame
                    .Skip(CURVE_HEADER_LEN)
                    .Take((int)ModBusVariableConversion
                                .UInt32ConversionTableToValue(frame
                                        .Skip(PositionSize)
                                        .ToArray()))
                    select curveItem).ToArray();

            // Compute the reference coefficient
            dRef = ComputeRefFromType((CEventCurves.ECURVE_TYPE)frame[PositionCurveType], frame);

            // Compute values with the good coefficient
            curve.Spots = new double[regCurve.Length];
            for (int i = 0; i < regCurve.Length; i++)
            {
                // Each point is a fraction of the reference in units of 1/65536; for example, raw
                // 32768 with a reference of 230 gives 115.
                curve.Spots[i] = regCurve[i] * dRef / 65536.0;
            }
        }

        /// <Summary>
        /// Update Value of <see cref="CEventCurves"/>
        /// This method convert <see cref="ProtocolValue"/> to <see cref="ServiceValue"/>
        /// It's mandatory for read or write value because device channel return <see cref="ProtocolValue"/> in raw data
        /// </Summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            // Replaces all curves of the service value with curves rebuilt from the register
            // arrays. The constructor does not create this CEventCurves, so it must already be
            // set.
            var proto = (ModBusValueList)m_protoValue;
            var serv = (CEventCurves)m_serviceValue;
            serv.Curves.Clear();
            foreach (var curve in ((ModBusValueList)m_protoValue).ValueAsRegisters)
            {
                var servCurve = new CCurve();
                MapHeader(curve, servCurve);
                MapCurve(curve, servCurve);

                serv.Curves.Add(servCurve);
            }
        }
        #endregion

        #region Service activity ReadServiceForced
        /// <summary>
        /// Command for service
        /// </summary>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmd_result = null;
            // Only a CEventValue parameter starts a search; any other parameter, or null, leaves
            // the result null.
            CEventValue seek = param as CEventValue;

            var dateCmd = new ushort[8];

            var proto = Protocol as ProtocolModBus.ProtocolModBus;
            lock (_lockThis)
            {
                if (seek != null)
                {
                    // Window bounds are milliseconds since the fixed epoch used here, each widened
                    // by 1 ms. For example, a seek 1 s after the epoch with a 2 s duration writes
                    // start 999 and end 3001 as two 4-register values.
                    var result = ModBusVariableConversion.DateConversionValueToTable(
                                    (ulong)(seek.Date.Subtract(new DateTime(2000, 1, 1)).TotalMilliseconds - SEARCH_WINDOW_WIDTH_IN_MS));
                    result.CopyTo(dateCmd, 0);

                    result = ModBusVariableConversion.DateConversionValueToTable(
                                    (ulong)seek.Date.Add(seek.Duration).Subtract(new DateTime(2000, 1, 1)).TotalMilliseconds + SEARCH_WINDOW_WIDTH_IN_MS);
                    result.CopyTo(dateCmd, 4);

                    cmd_result = proto.Write(s_dev_name, Cfg as ServiceModBusCfg, BeginDatePtr, dateCmd);

                    if (cmd_result != null && cmd_result.Success)
                    {
                        var curvesMatch = new List<ushort[]>();
                        // Reply register 0 holds the number of curves found, and date i sits in
                        // registers 1+4i to 4+4i.
                        var nbCurve = proto.ReadOperation(CurveDateCountPtr, CURVE_DATE_COUNT);
                        if (nbCurve != null)
                        {
                            for (int i = 0; i < nbCurve[0]; i++)
                            {
                                // Criterion of 10 registers: SEARCH_CURVE in 0, the curve date in
                                // 1 to 4, zeros in 5 to 8 and the configured relative start
                                // address in 9.
                                var curveRead = new ushort[SEARCH_CURVE * 4 + 2];
                                var relStartAddress = (Cfg as ServiceModBusFrameCfg).RelativeStartAddress;
                                curveRead[0] = SEARCH_CURVE;
                                curveRead[1] = nbCurve[1 + i * 4]; curveRead[2] = nbCurve[2 + i * 4]; curveRead[3] = nbCurve[3 + i * 4]; curveRead[4] = nbCurve[4 + i * 4];
                                curveRead[9] = relStartAddress;
                                cmd_result = proto.Write(s_dev_name, Cfg as ServiceModBusCfg, BeginEvtCriterionPtr, curveRead);
                                // A curve whose criterion write or reads fail is skipped, and the
                                // final result is still CmdResultOK built from the curves that
                                // succeeded.
                                if (cmd_result == null || !cmd_result.Success)
                                    continue;

                                var curveHeader = proto.ReadOperation(CurveHeaderPtr, CURVE_HEADER_LEN);
                                var curvePoints = proto.ReadOperation(CurvePtr, CURVE_LEN);
                                if (curveHeader == null || curvePoints == null)
                                    continue;
                                // The size from header register 9 is cut to 16 bits and trims the
                                // 120 point registers, so the stored frame has the layout MapCurve
                                // expects.
                                var curveTotalFrame = curveHeader
                                                        .Concat(
                                                            curvePoints.Take(
                                                                (ushort)ModBusVariableConversion
                                                                    .UInt32ConversionTableToValue(
                                                                        curveHeader.Skip(PositionSize).ToArray()
                                                                    )
                                                                 )
                                                            );

                                curvesMatch.Add(curveTotalFrame.ToArray());
                            }
                            // The raw frames go to the cache, while the returned result carries
                            // curves mapped at this point.
                            SingManager.Instance.CacheMgr.UpdateService(s_dev_name, Cfg.FinalServiceName, curvesMatch);
                            var resultCurves = new ModBusValueList(curvesMatch);

                            // Convert protocol value to service value
                            var evt = PrepareResult(resultCurves);

                            cmd_result = new CmdResultOK(s_dev_name, Cfg.ServiceName, evt);
                        }
                        else
                        {
                            // Only a failed date-list read gives this error; a failed window write
                            // returns the protocol's own failing result.
                            cmd_result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data for slave {0}", proto.SlaveAddress));
                        }
                    }
                }
                else
                {
                }
            }
            return cmd_result;
        }


        const ushort DateUnixPositionDateStart = 5;
        const ushort DateUnixPositionDuration = 11;

        const ushort PositionCurveType = 4;
        const ushort PositionSize = 9;

        /// <summary>
        /// Builds the service value from the read curves
        /// </summary>
        /// <returns></returns>
        private CEventCurves PrepareResult(ModBusValueList protoCurves)
        {
            // Built fresh for each command, named after the current service value and stamped with
            // the local time of this call.
            var servCurves = new CEventCurves();
            servCurves.ServiceName = ServiceValue.ServiceName;
            servCurves.LastUpdateDate = DateTime.Now;

            foreach (var curve in protoCurves.ValueAsRegisters)
            {
                var servCurve = new CCurve();
                MapHeader(curve, servCurve);
                MapCurve(curve, servCurve);

                servCurves.Curves.Add(servCurve);
            }
            return servCurves;
        }

        /// <summary>
        /// True only when the four registers of one packed date are all zero; a shorter array
        /// throws.
        /// </summary>
        private static bool IsDateEmpty(ushort[] dataRegs)
        {
            return dataRegs[0] == 0 && dataRegs[1] == 0 && dataRegs[2] == 0 && dataRegs[3] == 0;
        }
        #endregion


    }
}
