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
    /// Class for the Product Identification Configuration
    /// </summary>
    public class DirisValueProductIdentConfigurationB30 : DirisValueDirisMeterB30Configuration
    {
        #region CONSTRUCTOR

        /// <summary>
        /// Constructor with XML parameters
        /// </summary>
        /// <param name="xml_node_param">xml_node_param</param>
        public DirisValueProductIdentConfigurationB30(XElement xml_node_param)
            : base(xml_node_param)
        {
            this.m_protoValue = new ModBusValueList();
            this.m_serviceValue = new CSectionContentProductIdentB30();
        }

        #endregion
        /// <summary>
        /// This function will update the value of service.
        /// </summary>
        /// <param name="cacheParam">CacheParam</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }
        /// <summary>
        /// Read the Product Ident Configuration from the protocol without
        /// combining with local cache.
        /// </summary>
        /// <param name="s_dev_name">device name</param>
        /// <param name="param">param</param>
        /// <returns>command result</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, Object param)
        {
            ICmdResult res = null;
            ushort[] buf;
            ProtocolModBus.ProtocolModBus protocol = (ProtocolModBus.ProtocolModBus)Protocol;
            CSectionContentProductIdentB30 productIdent = (CSectionContentProductIdentB30)ServiceValue;

            // The word indexes used below assume the block read from m_Address is long enough;
            // only a null buffer is rejected.
            buf = protocol.ReadOperation(m_Address, m_Length);
            if (buf != null)
            {
                // Name
                ushort[] hex_name = new ushort[8];
                // The name is the eight words starting at word 50 of the block.
                Array.Copy(buf, 50, hex_name, 0, 8);
                productIdent.Name = DirisValueCommonUtilityFunctions.GetStringFromWordsReverseValue(hex_name);
                
                // Identification
                ushort[] hex_ident = new ushort[2];
                // The identification is the two words at 67 and 68.
                Array.Copy(buf, 67, hex_ident, 0, 2);
                productIdent.Identification = DirisValueCommonUtilityFunctions.GetStringFromHexValue(hex_ident);
                
                // Type
                productIdent.Type = productIdent.Name;
               
                // Version Number
                productIdent.VersionNumber = string.Format("{0}.{1}", buf[18].ToString(), buf[19].ToString());
                
                res = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                res = new CmdResult(s_dev_name,
                        Cfg.ServiceName, -4, string.Format("Unable to read the data"));
            }
            return res;
        }
    }
}
//EOF
