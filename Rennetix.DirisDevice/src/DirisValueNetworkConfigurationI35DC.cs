/*
 * Reads and writes the I35 DC network settings as one four-word Modbus block at m_Address: network
 * type, nominal voltage over two words, and voltage adaptor. ReadServiceForced decodes the block
 * into the CSectionContentNetworkI35DC created by the constructor. WriteServiceForced encodes a
 * value in the same layout between an unlock and a save.
 */
using System;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueNetworkConfigurationI35DC : DirisValueDirisMeterB30Configuration
    {
        #region Private   
        #endregion

        #region Settings   

        #region Xml settings      
        protected const String XML_ATTR_NWKADV_ADDRESS = "AddressNWKAdv";        
        protected const String XML_ATTR_NWKADV_LENGTH = "LengthNWKAdv";        
        #endregion

        #region Class attributes               
        protected ushort m_NwkAdv_Address ;        
        protected ushort m_NwkAdv_Lenght ;                      
        #endregion

        #endregion


        #region Constructors       

        public DirisValueNetworkConfigurationI35DC(XElement xml_node_param)
            : base(xml_node_param)
        {
            // The service object must stay a CSectionContentNetworkI35DC, since the read path
            // casts m_serviceValue to that type without a check.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentNetworkI35DC();           
                      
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

        public override ICmdResult ReadServiceForced(String s_dev_name, Object param)
        {         
            ICmdResult res = null;
            
         

            ushort[] data = null;            
            ProtocolModBus.ProtocolModBus proto = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentNetworkI35DC val = m_serviceValue as CSectionContentNetworkI35DC;
            // m_Length must cover at least four words, as indexes 0 to 3 are read; a null result
            // gives DATA_CANNOT_BE_READ and leaves the cached value untouched.
            data = proto.ReadOperation(m_Address, m_Length);
            if (data != null)
            {
                // The type and adaptor words are narrowed to a byte before the enum cast, so only
                // the low eight bits count: a word of 258 becomes 2.
                val.NetworkDCType = (NetworkB30Type)(Byte)data[0];
                // Words 1 and 2 form the nominal voltage through TwoWordsModBusValue, and the
                // double is truncated to int.
                val.NominalVoltage =(int) new TwoWordsModBusValue(data[1], data[2]).DoubleValue;
                val.VoltageAdaptor = (VoltageAdaptorDC)(Byte)data[3];               

                res = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                res = new CmdResult(s_dev_name, Cfg.ServiceName, (int)DataHandlingError.DATA_CANNOT_BE_READ,
                    String.Format("Unable to read the data"));
            }
            
          
            return res;
        }
        /// <summary>
        /// Unlock, block write and save run in sequence, each only after the previous one
        /// succeeded. A failing step's result is returned as it is, and a value of another type
        /// gives CONCRETE_DATA_TYPE_ERROR.
        /// </summary>
        public override ICmdResult WriteServiceForced(String s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
           
            ICmdResult res = null;

            ProtocolModBus.ProtocolModBus prot = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serv = service as ServiceModBusCfg;
            CSectionContentNetworkI35DC val = value as CSectionContentNetworkI35DC;
          
            if (val!=null)
            {

                res = UnlockRegister(s_dev_name, service, value, protocol);

                if(res!=null && res.Success)
                {                   
                    ushort[] data = new ushort[4];

                    data[0] = (ushort)val.NetworkDCType;
                    // The nominal voltage is split into two words by GetWordsFromTwoWordsValue and
                    // placed in words 1 and 2, matching the read layout.
                    var twoWordsVal= DirisValueCommonUtilityFunctions.GetWordsFromTwoWordsValue(val.NominalVoltage);
                    data[1] = twoWordsVal[0];
                    data[2] = twoWordsVal[1];
                    data[3] = (ushort)val.VoltageAdaptor;
                                       


                    res = prot.Write(s_dev_name, serv, m_Address, data);
                    if (res != null && res.Success)
                    {
                        res = SaveRegister(s_dev_name, serv, value, protocol);
                    }
                       
                }
               
              
            }
            else
                res = new CmdResult(s_dev_name, serv.ServiceName, (int)CmdResultGenericError.CONCRETE_DATA_TYPE_ERROR);
            
            
            
            return res;
        }
      


        #endregion       
    }  



}
