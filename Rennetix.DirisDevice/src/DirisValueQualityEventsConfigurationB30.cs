using System;
using Rennetix.Device;
using Rennetix.Protocol;
using System.Xml.Linq;
using Ixvetia.Framework.Extension;
using Rennetix.Services;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Class used for reading and writing Quality event configuration (Measurement) at section B30 
    /// </summary>
    public class DirisValueQualityEventsConfigurationB30 : DirisValueDirisMeterB30Configuration
    {
        #region CONSTRUCTOR

        /// <summary>
        /// Constructor with XML parameters
        /// </summary>
        /// <param name="xml_node_param">xml_node_param</param>
        public DirisValueQualityEventsConfigurationB30(XElement xml_node_param)
            : base(xml_node_param)
        {
            this.m_protoValue = new ModBusValueList();
            this.m_serviceValue = new CSectionContentQualityEventsB30();
        }

        #endregion

        /// <summary>
        /// This function will update the service value.
        /// </summary>
        /// <param name="cacheParam">CacheParam</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        /// <summary>
        /// This function will read the value of the protocol without combining the
        /// local cached value.
        /// </summary>
        /// <param name="s_dev_name">device name</param>
        /// <param name="param">param</param>
        /// <returns>command result</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, Object param)
        {
            ICmdResult res;
            ushort[] buf;

            ProtocolModBus.ProtocolModBus protocol = (ProtocolModBus.ProtocolModBus)Protocol;
            CSectionContentQualityEventsB30 qualityEvents = (CSectionContentQualityEventsB30)ServiceValue;
            
            buf = protocol.ReadOperation(m_Address, m_Length);
            if (buf != null)
            {
                // A raw 1 means phase-to-neutral; every other value maps to phase-to-phase.
                qualityEvents.VoltageReference = buf[0] == 1 ? ReferenceVoltage.phase_to_neutral : ReferenceVoltage.phase_to_phase;
                // Thresholds and hysteresis values are copied as raw register numbers without
                // scaling.
                qualityEvents.VoltageSagThreshold = buf[1];
                qualityEvents.VoltageSagHysteresis = buf[2];
                qualityEvents.VoltageSwellThreshold = buf[3];
                qualityEvents.VoltageSwellHysteresis = buf[4];
                qualityEvents.CutOffThreshold = buf[5];
                qualityEvents.CutOffHysteresis = buf[6];
                res = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
            else
            {
                res = new CmdResult(s_dev_name,
                        Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }
            return res;
        }

        /// <summary>
        /// This will overriding the WriteServiceForced method of Base class
        /// this class and performing write operation of local values to the protocol.
        /// </summary>
        /// <param name="s_dev_name">device name</param>
        /// <param name="service">service</param>
        /// <param name="value">service value</param>
        /// <param name="protocol">protocol</param>
        /// <returns>command reponse</returns>
        public override ICmdResult WriteServiceForced(string s_dev_name,
            ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult res = null;
            ushort[] buf;

            ProtocolModBus.ProtocolModBus protocol_c = (ProtocolModBus.ProtocolModBus)protocol;
            ServiceModBusCfg service_c = (ServiceModBusCfg)service;
            CSectionContentQualityEventsB30 svalue = (CSectionContentQualityEventsB30)value;
            
            if (svalue != null)
            {
                // Registers must be unlocked before the write; a failed unlock skips both the
                // write and the save and returns the unlock result.
                res = UnlockRegister(s_dev_name, service, value, protocol);
                if ((res != null) && (res.Success))
                {
                    buf = new ushort[7];
                    // This encoding mirrors the read, with phase-to-neutral as 1 and
                    // phase-to-phase as 0.
                    buf[0] = (ushort)(svalue.VoltageReference == ReferenceVoltage.phase_to_neutral ? 1 : 0);
                    // The casts to ushort keep only the low 16 bits, so values outside 0 to 65535
                    // wrap.
                    buf[1] = (ushort)svalue.VoltageSagThreshold;
                    buf[2] = (ushort)svalue.VoltageSagHysteresis;
                    buf[3] = (ushort)svalue.VoltageSwellThreshold;
                    buf[4] = (ushort)svalue.VoltageSwellHysteresis;
                    buf[5] = (ushort)svalue.CutOffThreshold;
                    buf[6] = (ushort)svalue.CutOffHysteresis;
                   
                    // All seven words are written in one block starting at m_Address, in the same
                    // order they are read.
                    res = protocol_c.Write(s_dev_name, service_c, m_Address, buf);
                    if ((res != null) && (res.Success))
                        res = SaveRegister(s_dev_name, service, value, protocol);
                }
            }
            else
            {
                res = new CmdResult(s_dev_name, service_c.ServiceName, -2);
            }
            return res;
        }

    }
}
//EOF
