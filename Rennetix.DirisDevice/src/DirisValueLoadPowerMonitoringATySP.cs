/*
 * Reads and writes four load power monitoring settings of an ATySP switch over ModBus: a threshold
 * and a hysteresis for each of two sources. ReadServiceForced reads a block starting at m_Address
 * into the CSectionContentLoadPowerMonitoring held in m_serviceValue. WriteServiceForced packs the
 * same four fields into registers in the same order, unlocks the register, writes the block at
 * m_Address and then calls SaveRegister. Both methods report the outcome through an ICmdResult,
 * not through exceptions.
 */
using Rennetix.Manager;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;
using System;

namespace Rennetix.DirisDevice
{
    public class DirisValueLoadPowerMonitoringATySP : DirisValueATySPConfiguration
    {
        public DirisValueLoadPowerMonitoringATySP(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentLoadPowerMonitoring();
        }

        /// <summary>
        /// Does nothing here; in this class the service value is refreshed only by
        /// ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(String s_dev_name, Object param)
        {
            ICmdResult res = null;

            ProtocolModBus.ProtocolModBus protocol = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentLoadPowerMonitoring loadPowerValue = m_serviceValue as CSectionContentLoadPowerMonitoring;

            ushort[] dataArray = protocol.ReadOperation(m_Address, m_Length);

            if (dataArray != null)
            {
                // The register layout is fixed by position: words 0 and 1 are the source 1
                // threshold and hysteresis, and words 2 and 3 are the same pair for source 2, so
                // m_Length must cover at least four words.
                loadPowerValue.Source1PowerThreshold = dataArray[0];
                loadPowerValue.Source1PowerHysteresis = dataArray[1];
                loadPowerValue.Source2PowerThreshold = dataArray[2];
                loadPowerValue.Source2PowerHysteresis = dataArray[3];
                res = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {//read error
                res = new CmdResult(s_dev_name, Cfg.ServiceName, (int)Enums.CmdResultKo.ErrorReadProtocol, string.Format("Unable to read the data"));
            }
            return res;
        }

        public override ICmdResult WriteServiceForced(String s_dev_name, ServiceCfg service, CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult res = null;

            ProtocolModBus.ProtocolModBus protModBus = protocol as ProtocolModBus.ProtocolModBus;
            ProtocolModBus.ServiceModBusCfg serviceModBus = service as ProtocolModBus.ServiceModBusCfg;
            CSectionContentLoadPowerMonitoring serviceToForce = value as CSectionContentLoadPowerMonitoring;

            if (serviceToForce != null)
            {

                // The words use the same order as the read, so a value that is read and written
                // back lands in the same registers.
                ushort[] dataToWrite = new ushort[4];

                dataToWrite[0] = (ushort)serviceToForce.Source1PowerThreshold;
                dataToWrite[1] = (ushort)serviceToForce.Source1PowerHysteresis;
                dataToWrite[2] = (ushort)serviceToForce.Source2PowerThreshold;
                dataToWrite[3] = (ushort)serviceToForce.Source2PowerHysteresis;

                res = UnlockRegister(s_dev_name, serviceModBus, null, protocol);
                // Only the result of the write, not the result of the unlock, decides whether
                // SaveRegister runs.
                res = protModBus.Write(s_dev_name, serviceModBus, this.m_Address, dataToWrite);

                if (res != null && res.Success)
                {
                    res = SaveRegister(s_dev_name, service, value, protocol);
                }
                else
                {
                    res = new CmdResult(s_dev_name, service.ServiceName, (int)Enums.CmdResultKo.ErrorWriteProtocol);
                }
            }
            else
            {
                // A value of any other type is refused with a write error before anything is sent.
                res = new CmdResult(s_dev_name, service.ServiceName, (int)Enums.CmdResultKo.ErrorWriteProtocol);
            }

            return res;

        }
    }

}
