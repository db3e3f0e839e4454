/*
 * Lists the reset choices for this device model and converts a selected reset set into Modbus
 * register writes. UpdateServiceValue rebuilds the available entries, including an instantaneous
 * min/max reset. GetWriteParameters appends to the base list a min/max write whose address moves
 * with the load number, followed by two writes at fixed addresses.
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
    public class DirisValueResetServicesI33 : DirisValueResetServicesIxx
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DirisValueResetServicesI33()
            :
            base()
        {
            // This field must stay a CResetServices, because UpdateServiceValue casts it and
            // assigns through the cast result.
            m_protoValue = new ModBusValue();
            m_serviceValue = new CResetServices();
        }

        /// <summary>
        /// update service value
        /// </summary>
        /// <param name="cacheParam">The cache parameter.</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            IResetService systemAlarm = RetrievesSystemEventsAlarmResetServices();
            IResetService partialEnergy = RetrievesPartialEnergyResetServices();
            IResetService partialTimeCounter = RetrievesPartialTimeCounterResetServices();
            IResetService factory = RetrievesFactoryResetServices();
            // The list below is not in retrieval order: partial energy and min/max lead, and
            // factory is last.
            IResetService instataneousIPQSMinMax = RetrievesInstataneousIPQSMinMaxServices();

            (m_serviceValue as CResetServices).AvailableValues = new List<IResetService>
            {
                partialEnergy,
                instataneousIPQSMinMax,
                partialTimeCounter,
                systemAlarm,
                factory,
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
            // Declared outside the type check, it stays 0 whenever value or param lacks the
            // expected type.
            ushort loadNum = 0;
            List<WriteParameter> listValue = base.GetWriteParameters(s_dev_name, service, value, param);

            CResetServices svcreFiTem = value as CResetServices;
            if (svcreFiTem != null)
            {
                // Without a CLoadNumberParam, the offset stays 0 and the min/max write targets
                // 0x4E82 itself.
                CLoadNumberParam loadNumberParam = param as CLoadNumberParam;

                if (loadNumberParam != null)
                {
                    // LoadNumber 2 gives (2 - 1) * 2048 = 2048, moving the write from 0x4E82 to
                    // 0x5682; values of 1 or less give no shift.
                    loadNum = (param as CLoadNumberParam).LoadNumber > 1 ? (ushort)(((param as CLoadNumberParam).LoadNumber - 1) * 2048) : (ushort)0x00;
                }
                // The min/max write is added before the memory event and factory writes, so it
                // directly follows the base entries.
                listValue.Add(new WriteParameter((ushort)(0x4E82 + loadNum), GetCombinationMinMaxReset(svcreFiTem)));
                listValue.Add(new WriteParameter(0x220, GetCombinationMemoryEvents(svcreFiTem)));
                listValue.Add(new WriteParameter(0xE200, GetFactoryResetRegisterValue(svcreFiTem)));
            }
            return listValue;
        }
    }
}
