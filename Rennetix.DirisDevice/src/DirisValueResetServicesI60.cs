/*
 * Builds the reset choices for this device model and turns a chosen set of resets into Modbus
 * register writes. The constructor sets the value types, UpdateServiceValue fills four available
 * entries, and GetWriteParameters appends two fixed-address writes to whatever the base class
 * returns.
 */
namespace Rennetix.DirisDevice
{
    using System.Collections.Generic;
    using Rennetix.Protocol;
    using Rennetix.ProtocolModBus;
    using Rennetix.Services;

    /// <summary>
    /// Reset services value class
    /// </summary>
    public class DirisValueResetServicesI60 : DirisValueResetServicesIxx
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DirisValueResetServicesI60()
            :
            base()
        {
            // UpdateServiceValue assigns through a CResetServices cast of this field, so replacing
            // it with another type makes that assignment throw.
            m_protoValue = new ModBusValue();
            m_serviceValue = new CResetServices();
        }

        /// <summary>
        /// update service value
        /// </summary>
        /// <param name="cacheParam">The cache parameter.</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // The list is rebuilt on each call and replaces the previous AvailableValues; entries
            // keep their retrieval order.
            IResetService systemAlarm = RetrievesSystemEventsAlarmResetServices();
            IResetService partialTimeCounter = RetrievesPartialTimeCounterResetServices();
            IResetService partialEnergy = RetrievesPartialEnergyResetServices();
            IResetService factory = RetrievesFactoryResetServices();

            (m_serviceValue as CResetServices).AvailableValues = new List<IResetService>
            {
                systemAlarm,
                partialTimeCounter,
                partialEnergy,
                factory
            };
        }

        /// <summary>
        /// write element
        /// </summary>
        /// <param name="s_dev_name">Name of the dev.</param>
        /// <param name="service">The service.</param>
        /// <param name="value">The value.</param>
        /// <param name="param">The parameter.</param>
        /// <returns>Write Parameter</returns>
        protected override List<WriteParameter> GetWriteParameters(string s_dev_name, ServiceCfg service, CValue value, object param)
        {
            // Base entries precede the two writes appended below.
            List<WriteParameter> listValue = base.GetWriteParameters(s_dev_name, service, value, param);

            // If value is not a CResetServices, the base list is returned unchanged.
            CResetServices svcreFiTem = value as CResetServices;
            if (svcreFiTem != null)
            {
                // Both register values are derived from the same selection object.
                listValue.Add(new WriteParameter(0x220, GetCombinationMemoryEvents(svcreFiTem)));
                listValue.Add(new WriteParameter(0xE200, GetFactoryResetRegisterValue(svcreFiTem)));
            }
            return listValue;
        }
    }
}
