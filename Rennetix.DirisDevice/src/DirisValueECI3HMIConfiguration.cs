using System.Collections.Generic;
using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// HMI configuration of an ECI3 module
    /// </summary>
    public class DirisValueECI3HMIConfiguration : DirisValueECIHMIConfiguration
    {
        #region CONSTRUCTOR
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml_node_param"></param>
        public DirisValueECI3HMIConfiguration(XElement xml_node_param)
            : base(xml_node_param)
        {
        }
        #endregion // CONSTRUCTOR

        #region METHODS
        /// <summary>
        /// Adds the backlight menu to the available default menus
        /// </summary>
        protected override void AssingAvailableDefaultMenuType()
        {
            // The base menus are added first so that the backlight entry always comes after them
            // in the list.
            base.AssingAvailableDefaultMenuType();

            IList<EnumValue> availableDefaultMenuType = (m_serviceValue as CSectionContentHMIECI).AvailableDefaultMenuType;
            availableDefaultMenuType.Add(new EnumValue
            {
                Value = (int)HMIDefaultMenu.DefaultMenu_Backlight,
                EnumStringId = DEFAULT_MENU + HMIDefaultMenu.DefaultMenu_Backlight.ToString()
            });
        }
        #endregion // METHODS
    }
}
