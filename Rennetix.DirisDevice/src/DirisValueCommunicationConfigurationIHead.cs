/*
 * An IHead variant of the EE100 communication settings that reuses its construction and reading
 * but writes only the slave address. The write runs unlock, slave-address write and save, each
 * after the previous one succeeded. It reports FAILED for any failed step or for a value that is
 * not a CSectionContentCommunicationB30.
 */
using System;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueCommunicationConfigurationIHead : DirisValueCommunicationConfigurationEE100
    {
        public DirisValueCommunicationConfigurationIHead(XElement xml_node_param)
            : base(xml_node_param)
        {          

           

        }


        /// <summary>
        /// Unlike the EE100 write, no baud rate, stop bit or parity words are sent, whatever
        /// CommunicationMode the value carries.
        /// </summary>
        public override ICmdResult WriteServiceForced(String s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {

            ICmdResult res = null;
            ProtocolModBus.ProtocolModBus prot = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serv = service as ServiceModBusCfg;
            CSectionContentCommunicationB30 val = value as CSectionContentCommunicationB30;


            if (val != null)
            {

                // The device must be unlocked first; if that fails nothing else is written.
                res = UnlockRegister(s_dev_name, service, value, protocol);

                if (res != null && res.Success)
                {

                    ushort[] data = new ushort[1];
                    data[0] = (ushort)val.CommunicationSlaveAddress;
                    // The address goes out as a one-word write at m_SlaveAddress, which comes from
                    // the AddressSlave XML attribute parsed by the base constructor.
                    res = prot.Write(s_dev_name, serv, m_SlaveAddress, data);
                    if (res != null && res.Success)
                    {
                        // The save result decides whether OK or a failure is reported.
                        res = SaveRegister(s_dev_name, serv, value, protocol);
                        m_serviceValue = val;
                        if (res != null && res.Success)
                            res = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                        else
                            res = new CmdResult(s_dev_name, serv.ServiceName, (int)CmdResultGenericError.FAILED);
                    }
                    else
                        res = new CmdResult(s_dev_name, serv.ServiceName, (int)CmdResultGenericError.FAILED);
                }
                else
                    res = new CmdResult(s_dev_name, serv.ServiceName, (int)CmdResultGenericError.FAILED);
            }
            else
                res = new CmdResult(s_dev_name, serv.ServiceName, (int)CmdResultGenericError.FAILED);



            return res;
        }





    }
}
