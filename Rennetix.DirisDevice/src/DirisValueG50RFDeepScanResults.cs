/*
 * Runs an RF deep scan on one channel and reads back the minimum, average and maximum RSSI.
 * WriteServiceForced chains these steps: unlock, write channel and duration, save, unlock, write
 * the scan command, save, wait, then read the results. A failure at any of these steps, except the
 * final save, gives ERR_CMD_FAILED. The calling thread is blocked for the scan duration plus about
 * two seconds.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueG50RFDeepScanResults : DirisValueG50RFScanResults
    {
        public DirisValueG50RFDeepScanResults(XElement xml_node_param)
            :base(xml_node_param)
        {
            // Replaces the service value that the base constructor set with a deep scan result
            // object.
            m_serviceValue = new CRFDeepScanResult();
        }
        
        public override ICmdResult WriteServiceForced(string s_dev_name, Protocol.ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult res = null;
            ProtocolModBus.ProtocolModBus protocolMB = protocol as ProtocolModBus.ProtocolModBus;
            ProtocolModBus.ServiceModBusCfg svc = service as ProtocolModBus.ServiceModBusCfg;
            CRFDeepScanResult deepValue = value as CRFDeepScanResult;
            // Any value that is not a CRFDeepScanResult is rejected before anything is written.
            if (deepValue != null)
            {
                res = UnlockRegister(s_dev_name, service, value, protocol);
                if (res != null && res.Success)
                {
                    // Channel and duration go into two consecutive registers starting at
                    // m_Address, each truncated to ushort.
                    ushort[] rawVals = new ushort[2];
                    rawVals[0] = (ushort)deepValue.ChannelToDeepScan;
                    rawVals[1] = (ushort)deepValue.DurationToDeepScan;
                    res = protocolMB.Write(s_dev_name, svc, m_Address, rawVals);
                    if (res != null && res.Success)
                    {
                        res = SaveRegister(s_dev_name, svc, value, protocol);
                        if (res != null && res.Success)
                        {
                            res = UnlockRegister(s_dev_name, service, value, protocol);
                            if (res != null && res.Success)
                            {
                                rawVals = new ushort[1];
                                // Command 3 is written to the shared RF command register to start
                                // this scan. The free scan writes 2 to the same register.
                                rawVals[0] = 3;
                                res = protocolMB.Write(s_dev_name, svc, RF_COMMAND_ADDRESS, rawVals);
                                if (res != null && res.Success)
                                {
                                    // If this save fails, there is no else branch, so the failed
                                    // save result is returned as it is.
                                    res = SaveRegister(s_dev_name, svc, value, protocol);
                                    if (res != null && res.Success)
                                    {
                                        // Waits one second longer than the requested scan. For
                                        // example, a duration of 10 sleeps 11000 ms.
                                        System.Threading.Thread.Sleep((deepValue.DurationToDeepScan + 1) * 1000);
                                        rawVals = protocolMB.ReadOperation(svc.StartAddress, svc.Len, null);
                                        System.Threading.Thread.Sleep(1000);
                                        // The first read's result is overwritten. Only this second
                                        // read, taken one second later, is parsed. It needs
                                        // svc.Len to be at least 3.
                                        rawVals = protocolMB.ReadOperation(svc.StartAddress, svc.Len, null);
                                        if (rawVals != null)
                                        {
                                            deepValue.MinimumRSSI = (int)new OneWordModBusValue(rawVals[0]).IntValue;
                                            deepValue.AverageRSSI = (int)new OneWordModBusValue(rawVals[1]).IntValue;
                                            deepValue.MaximumRSSI = (int)new OneWordModBusValue(rawVals[2]).IntValue;
                                            // The caller's object is filled in and kept as the
                                            // service value, so the caller sees the RSSI fields
                                            // too.
                                            m_serviceValue = deepValue;
                                            res = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                                        }
                                        else
                                        {
                                            res = new CmdResult(s_dev_name, svc.ServiceName, (int)ErrCode.ERR_CMD_FAILED);
                                        }
                                    }
                                }
                                else
                                {
                                    res = new CmdResult(s_dev_name, svc.ServiceName, (int)ErrCode.ERR_CMD_FAILED);
                                }
                            }
                            else
                            {
                                res = new CmdResult(s_dev_name, svc.ServiceName, (int)ErrCode.ERR_CMD_FAILED);
                            }
                        }
                        else
                        {
                            res = new CmdResult(s_dev_name, svc.ServiceName, (int)ErrCode.ERR_CMD_FAILED);
                        }
                    }
                    else
                    {
                        res = new CmdResult(s_dev_name, svc.ServiceName, (int)ErrCode.ERR_CMD_FAILED);
                    }
                }
                else
                {
                    res = new CmdResult(s_dev_name, svc.ServiceName, (int)ErrCode.ERR_CMD_FAILED);
                }
            }
            else
            {
                res = new CmdResult(s_dev_name, svc.ServiceName, (int)ErrCode.ERR_CMD_FAILED);
            }
            return res;
        }
    }
}
