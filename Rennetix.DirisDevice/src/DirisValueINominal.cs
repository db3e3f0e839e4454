/*
 * Exposes a current read from one Modbus word as a current service value expressed in milliamps.
 */
using Rennetix.DCSDataAccessLayer;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary> current for Ir test value
    /// </summary>
    public class DirisValueINominal : DirisValueMetrology
    {
        

        #region DeviceValue
        /// <summary>
        /// Multiplies the word's single value by 1000 into MilliAmps, so 5 becomes 5000. Both casts
        /// rely on the value types set in the constructors.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (m_serviceValue as Rennetix.Services.CI).MilliAmps = (double)((m_protoValue as OneWordModBusValue).SingleValue * 1000);
        }
        #endregion
        #region Ctor
        public DirisValueINominal() 
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CI();
        }

        /// <summary>
        /// Assigns the same value pair as the parameterless constructor, after the base constructor
        /// has run with the XML node.
        /// </summary>
        public DirisValueINominal(XElement xml_node_param) : 
            base(xml_node_param) 
        {
            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CI();
        }
        #endregion
    }
}
