/*
 * Triggers an RF free scan and reads back five channel result groups. ReadServiceForced unlocks,
 * writes command 2 to the RF command register, saves, waits 30 seconds, then reads the result
 * block described by the service config. A failure at any step returns ERR_CMD_BAD_PARAM with
 * "Unable to read the data".
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Collections.Generic;

namespace Rennetix.DirisDevice
{
    public class DirisValueG50RFFreeScanResults : DirisValueG50RFScanResults
    {
        /// <summary>
        /// Uses the parameterless base constructor, so no XML node is read.
        /// </summary>
        public DirisValueG50RFFreeScanResults()
            :base()
        {
            m_serviceValue = new CRFScanFreeResults();
        }
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult res = null;

            ProtocolModBus.ProtocolModBus protocolMB = Protocol as ProtocolModBus.ProtocolModBus;
            ProtocolModBus.ServiceModBusCfg svc = Cfg as ProtocolModBus.ServiceModBusCfg;
            ushort[] rawVal = new ushort[1];
            rawVal[0] = 2;
            // Works on the Cfg and Protocol properties rather than on parameters, because this is
            // a read entry point.
            res = UnlockRegister(s_dev_name, svc, m_serviceValue, Protocol);
            if (res != null && res.Success)
            {
                res = protocolMB.Write(s_dev_name, svc, RF_COMMAND_ADDRESS, rawVal);
                if (res != null && res.Success)
                {
                    res = SaveRegister(s_dev_name, svc, m_serviceValue, Protocol);
                    if (res != null && res.Success)
                    {
                        // Fixed 30-second blocking wait for the device to finish the scan.
                        System.Threading.Thread.Sleep(30 * 1000);
                        rawVal = protocolMB.ReadOperation(svc.StartAddress, svc.Len, null);
                        if (rawVal != null)
                        {
                            (m_serviceValue as CRFScanFreeResults).Results = new List<CRFScanFreeResult>();
                            //Parse the result into 5 groups 
                            for (int i = 0; i < 15; i += 3)
                            {
                                // Registers come in triples of channel, level and capacity. i
                                // takes the values 0, 3, 6, 9 and 12, which covers registers 0 to
                                // 14, so svc.Len must be at least 15. Results is recreated on each
                                // successful read.
                                CRFScanFreeResult cRFScanFreeResult = new CRFScanFreeResult();
                                cRFScanFreeResult.ChannelNumber = rawVal[0 + i];
                                cRFScanFreeResult.ChannelLevel = (int)new OneWordModBusValue(rawVal[1 + i]).IntValue;
                                cRFScanFreeResult.ProductCapacity = rawVal[2 + i];
                                (m_serviceValue as CRFScanFreeResults).Results.Add(cRFScanFreeResult);
                            }
                            res = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                        }
                        else
                        {
                            res = new CmdResult(s_dev_name, Cfg.ServiceName, (int)ErrCode.ERR_CMD_BAD_PARAM, "Unable to read the data");
                        }
                    }
                    else
                    {
                        res = new CmdResult(s_dev_name, Cfg.ServiceName, (int)ErrCode.ERR_CMD_BAD_PARAM, "Unable to read the data");
                    }
                }
                else
                {
                    res = new CmdResult(s_dev_name, Cfg.ServiceName, (int)ErrCode.ERR_CMD_BAD_PARAM, "Unable to read the data");
                }
            }
            else
            {
                res = new CmdResult(s_dev_name, Cfg.ServiceName, (int)ErrCode.ERR_CMD_BAD_PARAM, "Unable to read the data");
            }
            return res;
        }
    }
}
