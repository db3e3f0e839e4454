using Rennetix.DCSDataAccessLayer;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Device;
using Rennetix.Driver;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// DirisMeterB30 Inrush Events Configuration
    /// </summary>
    public class DirisValueInrushEventsConfigurationB30 : DirisValueDirisMeterB30Configuration
    {
        /// <summary>
        /// The number of loads in the xml node
        /// </summary>
        protected const string XML_ATTR_NUMBEROFLOADS = "NumberOfLoads";

        /// <summary>
        /// Number of loads
        /// </summary>
        protected ushort m_NumberOfLoads;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml_node_param">xml node</param>
        public DirisValueInrushEventsConfigurationB30(XElement xml_node_param) : base(xml_node_param)
        {

            // Events are read for m_NumberOfLoads loads, with m_Length registers for each load.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentInrushEventsB30();

            if (xml_node_param != null)
            {
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_NUMBEROFLOADS);
                if (attr != null)
                {
                    // A missing or bad NumberOfLoads gives 0, which makes a read return an empty
                    // list with an OK result.
                    if (!ushort.TryParse(attr.Value, out m_NumberOfLoads))
                    {

                    }
                }
                else
                {

                }

            }
            else
            {

            }

        }

        /// <summary>
        /// Stub to implement abstract function from base class
        /// </summary>
        /// <param name="cacheParam">cache parameter</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {


        }

        /// <summary>
        /// Function to read inrush events service of DirisMeterB30
        /// </summary>
        /// <param name="s_dev_name">device name</param>
        /// <param name="param">paramter</param>
        /// <returns>result</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;
            ushort[] modbusvalues;

            ProtocolModBus.ProtocolModBus modRTU = Protocol as ProtocolModBus.ProtocolModBus;

            CSectionContentInrushEventsB30 inrushEventDataChannel = m_serviceValue as CSectionContentInrushEventsB30;

            List<CInrushEvent> eventList = new List<CInrushEvent>();

            ushort registerAddress = m_Address;

            // Each load uses 8 registers. For example, with m_Address 2000, load 3 is read at
            // 2016.
            for (int i = 0; i < m_NumberOfLoads; i++)
            {
                modbusvalues = modRTU.ReadOperation(registerAddress, m_Length);

                // LoadNumber is 1-based, while the loop index starts at 0.
                CInrushEvent aEvent = new CInrushEvent() { LoadNumber = i + 1};

                // A failed read stops the loop and returns a failed result.
                if (modbusvalues == null)
                    return new CmdResult(s_dev_name, Cfg.ServiceName, -2);

                aEvent.CurrentThreshold = modbusvalues[0];
                aEvent.CurrentHystersis = modbusvalues[1];

                eventList.Add(aEvent);

                registerAddress = (ushort)(registerAddress + ((ushort)0x0008));
            }

            inrushEventDataChannel.InrushEvents = eventList;

            result = new CmdResultOK(s_dev_name, Cfg.ServiceName,
                                    this.ServiceValue);

            return result;
        }

        /// <summary>
        /// Function write inrush events service of DirisMeterB30
        /// </summary>
        /// <param name="s_dev_name">device name</param>
        /// <param name="service">service configuration</param>
        /// <param name="value">value</param>
        /// <param name="protocol">protocol</param>
        /// <returns></returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] modbusvalues;

            ProtocolModBus.ProtocolModBus modRTU = protocol as ProtocolModBus.ProtocolModBus;

            ServiceModBusCfg serviceModBusCfg = service as ServiceModBusCfg;

            CSectionContentInrushEventsB30 inrushEventDataChannel = value as CSectionContentInrushEventsB30;
            if (inrushEventDataChannel != null)
            {
                // One unlock covers every event write, unlike the alarms, which unlock for each
                // alarm.
                result = UnlockRegister(s_dev_name, service, value, protocol);

                if (result != null && result.Success)
                {
                    int i = 0;

                    foreach (CInrushEvent inrushEvent in inrushEventDataChannel.InrushEvents)
                    {
                        modbusvalues = new ushort[2];

                        modbusvalues[0] = (ushort)(inrushEvent.CurrentThreshold);
                        modbusvalues[1] = (ushort)(inrushEvent.CurrentHystersis);

                        // Stride of 8 registers, which matches the read. Events are written from
                        // index 0 with no limit of m_NumberOfLoads.
                        result = modRTU.Write(s_dev_name, serviceModBusCfg, (ushort)(m_Address + 8 * i), modbusvalues);

                        // A save follows each successful write. A failed write or save stops the
                        // loop and its result is returned.
                        if (result != null && result.Success)
                            result = SaveRegister(s_dev_name, service, value, protocol);

                        if (result == null || !result.Success)
                            break;

                        i++;
                    }
                }
            }
            else
            {
                // Throws if service is not a ServiceModBusCfg. A failed unlock returns its own
                // result, not this one.
                result = new CmdResult(s_dev_name, serviceModBusCfg.ServiceName,
                                        -2);
            }

            return result;
        }
    }
}
