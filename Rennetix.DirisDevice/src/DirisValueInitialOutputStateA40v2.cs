/*
 * Initial output state handling for which only the save step differs: after the base constructor
 * sets 0xE200/0xA1, this constructor replaces them with address 0x0600 and value 0.
 */
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.ProtocolModBus;
using Rennetix.Device;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueInitialOutputStateA40v2 : DirisValueInitialOutputState
    {
        private log4net.ILog m_log = log4net.LogManager.GetLogger(typeof(DirisValueInitialOutputStateA40v2));
        public DirisValueInitialOutputStateA40v2(XElement xml_node_param) : base(xml_node_param)
        {
            SaveRegisterAddress = 0x0600;
            SaveRegisterValue = 0x0000;            
        }        
    }
}
