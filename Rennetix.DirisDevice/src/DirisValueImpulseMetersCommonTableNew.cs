/*
 * Adapts the common-table reading of DirisValueCommonTableNew to impulse meters. Both constructors
 * set a single-block Modbus value and an empty CImpulseMeters list. The two overrides clear that
 * list and append one meter per call.
 */
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueImpulseMetersCommonTableNew : DirisValueCommonTableNew
    {
        #region constructors
        public DirisValueImpulseMetersCommonTableNew() : base()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CImpulseMeters();
        }
        public DirisValueImpulseMetersCommonTableNew(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CImpulseMeters();
        }
        #endregion constructors

        protected override void ClearServiceValue()
        {
            (m_serviceValue as CImpulseMeters).Meters.Clear();
        }

        /// <summary>
        /// Each call appends to the end, so a refresh has to clear first or the old meters stay
        /// next to the new ones.
        /// </summary>
        protected override void FillServiceValue(double meterValue, ulong maxValue, bool enable)
        {
            CImpulseMeter meter = new CImpulseMeter();
            meter.MeterValue = meterValue;
            meter.MaxValue = maxValue;
            meter.Enable = enable;
            (m_serviceValue as CImpulseMeters).Meters.Add(meter);
        }
    }
}
