/*
 * Base for Diris impulse-meter values: reads an optional reset register address from the
 * StartAddressReset XML attribute and supplies the maximum total a meter can reach.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public abstract class DirisValueImpulsMeters : DeviceValue
    {
        #region parameters values using by the builder
        public const string XML_ATTR_RESET_ADDR = "StartAddressReset";
        #endregion parameters values using by the builder

        #region constants
        private const ulong MAX_TOTAL_VALUE = 9999999;
        #endregion constants

        #region properties reset
        /// <summary>
        /// Stays 0 when the attribute is missing or is not an integer.
        /// </summary>
        protected ushort m_StartAddressReset = 0;
        #endregion properties reset

        #region constructors

        public DirisValueImpulsMeters()
        {

        }


        public DirisValueImpulsMeters(XElement xml_node_param)
        {
            if (xml_node_param != null)
            {
                int nStartAdr;
                XAttribute xml_attr = xml_node_param.Attribute(XML_ATTR_RESET_ADDR);
                if (xml_attr != null)
                {
                    if (!int.TryParse(xml_attr.Value, out nStartAdr))
                    {
                    }
                    else
                    {
                        // Convert.ToUInt16 throws OverflowException for values outside 0–65535,
                        // such as -1.
                        m_StartAddressReset = Convert.ToUInt16(nStartAdr);
                    }
                }
            }
        }
        #endregion constructors

        #region methods

        /// <summary>
        /// The A40 and AP subclasses copy this value into each meter's MaxValue.
        /// </summary>
        public virtual ulong GetMaxTotalValue()
        {
            return MAX_TOTAL_VALUE;
        }
        #endregion methods
    }
}
