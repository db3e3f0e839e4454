/*
 * Specialises the available-configuration-sections value for one device type. A forced read is
 * handed to the base class's new-device read, which is given the fixed device-type name constant.
 */
using System;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.Protocol;

namespace Rennetix.DirisDevice
{
    public class DirisValueDirisMeterA10RAvailableCfgSections : DirisValueA10AvailableCfgSections
    {
        #region Private fields
        private const string DEVICE_TYPE_NAME = "Diris A10R";
        #endregion
        #region constructors and init

        public DirisValueDirisMeterA10RAvailableCfgSections(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        #endregion
        #region Public methods / ICmdValue

        public override ICmdResult ReadServiceForced(string s_dev_name, Object param)
        {
            // The incoming param is not used. The base method's second argument is
            // DEVICE_TYPE_NAME.
            return base.ReadServiceForcedNewDirisDevices(s_dev_name, DEVICE_TYPE_NAME);
        }

        #endregion
    }
}
