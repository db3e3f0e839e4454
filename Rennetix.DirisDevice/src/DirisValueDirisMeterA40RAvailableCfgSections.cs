/*
 * Reads the configuration sections available on a Diris A40R through the inherited
 * ReadServiceForcedNewDirisDevices, passing its device type name.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
namespace Rennetix.DirisDevice
{
    public class DirisValueDirisMeterA40RAvailableCfgSections : DirisValueA40v3AvailableCfgSections
    {
        private const string DEVICE_TYPE_NAME = "Diris A40R";
        
        public DirisValueDirisMeterA40RAvailableCfgSections(System.Xml.Linq.XElement xml_node_param) : base(xml_node_param)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, Object param)
        {
            return  ReadServiceForcedNewDirisDevices(s_dev_name, DEVICE_TYPE_NAME);
        }
    }
}
