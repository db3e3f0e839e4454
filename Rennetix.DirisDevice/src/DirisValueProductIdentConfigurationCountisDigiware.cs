/*
 * Reads the product identification of a Countis Digiware device from one ModBus register block at
 * m_Address and fills a CSectionContentProductIdentB30 with it. The constructor installs the
 * ModBus value list and this service-value type, and ReadServiceForced casts to that type.
 * UpdateServiceValue does nothing, so the data changes only on a forced read.
 */
using System;
using System.Linq;
using System.Xml.Linq;

using Rennetix.Services;

using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
namespace Rennetix.DirisDevice
{
    public class DirisValueProductIdentConfigurationCountisDigiware : DirisValueProductIdentConfigurationB30
    {
        public DirisValueProductIdentConfigurationCountisDigiware(XElement xml_node_param)
            : base(xml_node_param)
        {
            this.m_protoValue = new ModBusValueList();
            this.m_serviceValue = new CSectionContentProductIdentB30();
        }

        /// <summary>
        /// Update the Service Value. Does Nothing.
        /// </summary>
        /// <param name="cacheParam">NULL</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            //Nothing to do here!
        }

        /// <summary>
        /// Read a service value from the Dirisprotocol.
        /// It UPDATES the service FORCED
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;
            ProtocolModBus.ProtocolModBus protocol = this.Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentProductIdentB30 serviceValue = this.m_serviceValue as CSectionContentProductIdentB30;

            //Read the ident registers
            UInt16[] registers = protocol.ReadOperation(m_Address, m_Length);

            // The block must hold at least 69 words, since words 18, 19, 50 to 57 and 67 to 68 are
            // read.
            if (registers != null)
            {
                UInt16[] devName = new UInt16[8];
                Array.Copy(registers, 50, devName, 0, 8);
                //Device Name
                serviceValue.Name = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(devName);

                //Extra registeres
                UInt16[] authorisation = new UInt16[2];
                Array.Copy(registers, 67, authorisation, 0, 2);
                // These two words go through the hex helper rather than being decoded as text.
                serviceValue.Identification = DirisValueCommonUtilityFunctions.GetStringFromHexValue(authorisation);

                //Model Name               
                serviceValue.Type = serviceValue.Name;

                //JBus Version                
                serviceValue.VersionNumber = String.Format("{0}.{1}", registers[18].ToString(), registers[19].ToString());

                // By this point, Type copies Name and VersionNumber joins words 18 and 19 with a
                // dot, so 3 and 12 give "3.12".
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, String.Format("Unable to read the data"));
            }

            return result;
        }
    }
}
