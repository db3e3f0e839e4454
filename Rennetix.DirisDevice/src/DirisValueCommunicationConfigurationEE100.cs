/*
 * Reads and writes the EE100 serial communication settings over Modbus. The constructor takes the
 * slave-address and mode register locations from XML attributes. ReadServiceForced fills a
 * CSectionContentCommunicationB30 from the main block and then the slave-address word, and
 * WriteServiceForced pushes a value back in the order unlock, slave address, serial words, save.
 * The cached m_serviceValue is what reads fill and what a fully successful write replaces.
 */
using System;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueCommunicationConfigurationEE100 : DirisValueDirisMeterB30Configuration
    {
        #region Private   
        #endregion

        #region Settings   

        #region Xml settings
        
        /// <summary>
        /// Attribute names for the slave-address and mode register locations, read by the
        /// constructor below.
        /// </summary>
        protected const String XML_ATTR_SLAVE_ADDRESS = "AddressSlave";
        protected const String XML_ATTR_SLAVE_LENGTH = "LengthSlave";

        protected const String XML_ATTR_MODE_ADDRESS = "AddressMode";
        protected const String XML_ATTR_MODE_LENGTH = "LengthMode";

        #endregion

        #region Class attributes       

        /// <summary>
        /// Register location and word count of the slave address; both stay 0 when the attribute is
        /// missing or is not a valid ushort.
        /// </summary>
        protected ushort m_SlaveAddress;
        protected ushort m_SlaveLength;

        /// <summary>
        /// Mode register location and length, parsed the same way, and 0 when absent or unparsable.
        /// </summary>
        protected ushort m_ModeAddress;
        protected ushort m_ModeLength;

        #endregion

        #endregion


        #region Constructors       

        public DirisValueCommunicationConfigurationEE100(XElement xml_node_param)
            : base(xml_node_param)
        {
            // Fresh protocol and service containers; the service object must be a
            // CSectionContentCommunicationB30 because the read path casts m_serviceValue to that
            // type.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentCommunicationB30();

            if (xml_node_param != null)
            {
                var attr = xml_node_param.Attribute(XML_ATTR_SLAVE_ADDRESS);
                if (attr != null)
                {
                    // TryParse writes 0 on failure, so a value like "abc" or "70000" leaves the
                    // address at 0 rather than throwing.
                    if (!ushort.TryParse(attr.Value, out m_SlaveAddress))
                    {
                    }
                }
                else
                {
                }

                attr = xml_node_param.Attribute(XML_ATTR_SLAVE_LENGTH);
                if (attr != null)
                {
                    if (!ushort.TryParse(attr.Value, out m_SlaveLength))
                    {
                    }
                }
                else
                {
                }

                attr = xml_node_param.Attribute(XML_ATTR_MODE_ADDRESS);
                if (attr != null)
                {
                    if (!ushort.TryParse(attr.Value, out m_ModeAddress))
                    {
                    }
                }
                else
                {
                }

                attr = xml_node_param.Attribute(XML_ATTR_MODE_LENGTH);
                if (attr != null)
                {
                    if (!ushort.TryParse(attr.Value, out m_ModeLength))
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

        #endregion       

        #region Override DeviceValue
        /// <summary>
        /// Update dictionary with protocol data
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
           
        }
        #endregion

        #region Protocol

        /// <summary>
        /// Returns FAILED when the main block read fails; if only the slave address read fails,
        /// success is returned and that field keeps its previous value.
        /// </summary>
        public override ICmdResult ReadServiceForced(String s_dev_name, Object param)
        {         
            ICmdResult res = null;
            
            ushort[] data = null;
            ProtocolModBus.ProtocolModBus proto = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentCommunicationB30 val = m_serviceValue as CSectionContentCommunicationB30;
            // The mode is forced to serial port before any read, so it is set even when the read
            // below fails.
            val.CommunicationMode = CommunicationType.SERIAL_PORT;
            // The main block must return at least three words: baud rate, stop bit and parity in
            // that order, each mapped to its enum by CommonConfigEnum.
            data = proto.ReadOperation(m_Address, m_Length);
            if (data != null)
            {


                val.CommunicationBaudRate = CommonConfigEnum.GetBaudRate(data[0]);
                
                val.CommunicationStopBit = CommonConfigEnum.GetNMStopBit(data[1]);
                
                val.CommunicationParity = CommonConfigEnum.GetParity(data[2]);

                data = proto.ReadOperation(m_SlaveAddress, m_SlaveLength);
                if (data != null)
                {
                    // Only the first word of the slave block is used, narrowed to a byte, so a
                    // word of 258 becomes 2.
                    val.CommunicationSlaveAddress = (Byte)data[0];
                }
              
            }
            else
                return new CmdResult(s_dev_name, Cfg.ServiceName, (int)CmdResultGenericError.FAILED);

            res = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
          
            return res;
        }



        #endregion


        /// <summary>
        /// Writes a CSectionContentCommunicationB30 in the order unlock, slave address, serial
        /// words, save. Each step runs only if the previous one succeeded, and a value of any other
        /// type fails at once with FAILED.
        /// </summary>
        public override ICmdResult WriteServiceForced(String s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
                     
            ICmdResult res = null;
            ProtocolModBus.ProtocolModBus prot = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serv = service as ServiceModBusCfg;
            CSectionContentCommunicationB30 val = value as CSectionContentCommunicationB30;
          

            if (val != null)
            {

                res = UnlockRegister(s_dev_name, service, value, protocol);

                if (res != null && res.Success)
                {

                    ushort[] data = new ushort[1];
                    data[0] = (ushort)val.CommunicationSlaveAddress;
                    res = prot.Write(s_dev_name, serv, m_SlaveAddress, data);
                    if (res != null && res.Success)
                    {
                        // For any other mode the serial words are skipped and res still holds the
                        // successful slave-address result, so the flow goes straight to saving.
                        if(val.CommunicationMode== CommunicationType.SERIAL_PORT)
                        { 
                        // Words are encoded in the same order the read decodes them: baud rate,
                        // stop bit, parity.
                        data=new ushort[3];
                        data[0] = CommonConfigEnum.GetSuitableBaudRateValueforEnum(val.CommunicationBaudRate);
                        data[1] = CommonConfigEnum.GetSuitableStopBitValueforEnum(val.CommunicationStopBit);
                        data[2] = CommonConfigEnum.GetSuitableParityValueforEnum(val.CommunicationParity);
                        res = prot.Write(s_dev_name, serv, m_Address, data);
                        }
                       if (res != null && res.Success)
                        { 
                        // On a successful save the result is replaced by an OK result.
                        res = SaveRegister(s_dev_name, serv, value, protocol);
                            // Only on a successful save does the cache take the new value. A
                            // failing save result is passed back unchanged, and a null one becomes
                            // FAILED.
                            if (res != null && res.Success)
                            {
                            m_serviceValue = val;
                            res = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                            }
                            else if (res == null)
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
            }
            else
                res = new CmdResult(s_dev_name, serv.ServiceName, (int)CmdResultGenericError.FAILED);
            
            
            
            return res;
        }
    }
}
