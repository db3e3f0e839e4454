using Rennetix.Protocol;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Class for Configuration Sections service
    /// </summary>
    public class DirisValueDirisMeterA20RAvailableCfgSections : DirisValueA20v3AvailableCfgSections
    {
        /// <summary>
        /// This name is passed to the shared section lookup.
        /// </summary>
        private const string DEVICE_TYPE_NAME = "Diris A20R";

        public DirisValueDirisMeterA20RAvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {

        }

        /// <summary>
        /// Reads the Configuration Sections for Diris A20R
        /// </summary>
        /// <param name="s_dev_name">Name of the device</param>
        /// <param name="param">Extra parameters</param>
        /// <returns>Result of the read operation</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            // The section list comes from the shared lookup for new devices, keyed by the model
            // name.
            return ReadServiceForcedNewDirisDevices(s_dev_name, DEVICE_TYPE_NAME);
        }
    }
}
