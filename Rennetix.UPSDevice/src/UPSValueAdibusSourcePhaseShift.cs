/*
 * Exposes one ModBus word from an Adibus UPS as a source phase shift. Both constructors pair a
 * one-word ModBus value with a CPhaseShift service value; the XML one runs after the base has read
 * the addressing attributes.
 */
using Rennetix.DCSDataAccessLayer.Model;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.UPSDevice
{
    /// <summary>
    /// Implémentation spécifique d'une DeviceValue pour UPS
    /// </summary>
    public class UPSValueAdibusSourcePhaseShift : UPSValueAdibus
    {
        public UPSValueAdibusSourcePhaseShift()
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CPhaseShift(), null);
        }
        public UPSValueAdibusSourcePhaseShift(XElement xml_node_param):base(xml_node_param)
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CPhaseShift(), null);    
        }

        /// <summary>
        /// Copies the raw word without scaling, so a reading of 120 becomes 120 degrees.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            ((GetOrCreateServiceValue(cacheParam, typeof(CPhaseShift))) as CPhaseShift).Degree = (m_protoValue as OneWordModBusValue).SingleValue;
        }
    }
}
