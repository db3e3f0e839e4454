/*
 * Lists the reset choices for this device model, including load curve and partial tariff meter
 * entries, and converts a selected reset set into Modbus register writes. UpdateServiceValue
 * rebuilds six available entries. GetWriteParameters adds three writes to the base list, one at an
 * address moved by the load number in param and two at fixed addresses.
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
    public class DirisValueResetServicesI61 : DirisValueResetServicesIxx
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DirisValueResetServicesI61()
            :
            base()
        {
            // This field must stay a CResetServices, because UpdateServiceValue casts it before
            // assigning AvailableValues.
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
            IResetService loadCurve = RetrievesLoadCurveResetServices();
            IResetService partialTimeCounter = RetrievesPartialTimeCounterResetServices();
            IResetService partialEnergy = RetrievesPartialEnergyResetServices();
            IResetService factory = RetrievesFactoryResetServices();

            // In the list below, load curve and partial tariff meter are placed after factory, not
            // in retrieval order.
            IResetService partialTariffMeter = RetrievesPartialTariffMeterResetServices();

            (m_serviceValue as CResetServices).AvailableValues = new List<IResetService>
            {
                systemAlarm,
                partialTimeCounter,
                partialEnergy,
                factory,
                loadCurve,
                partialTariffMeter,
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
            // The base class entries come first, followed by the three writes appended below.
            List<WriteParameter> listValue = base.GetWriteParameters(s_dev_name, service, value, param);

            CResetServices svcreFiTem = value as CResetServices;
            if (svcreFiTem != null)
            {
                // param may be absent or of another type, in which case the offset stays 0.
                CLoadNumberParam loadNumberParam = param as CLoadNumberParam;
                ushort loadNum = 0;
                if (loadNumberParam != null)
                {
                    // Each load after the first adds 2048. For example, LoadNumber 2 gives 2048,
                    // so the write at 0x4E83 moves to 0x5683; a LoadNumber of 1 or below gives no
                    // shift.
                    loadNum = (param as CLoadNumberParam).LoadNumber > 1 ? (ushort)(((param as CLoadNumberParam).LoadNumber - 1) * 2048) : (ushort)0x00;
                }
                listValue.Add(new WriteParameter(0x220, GetCombinationMemoryEvents(svcreFiTem)));
                // This is the only write that moves with the load; 0x220 and 0xE200 stay fixed.
                listValue.Add(new WriteParameter((ushort)(0x4E83 + loadNum), GetCombinationPartialTariffMeter(svcreFiTem)));
                listValue.Add(new WriteParameter(0xE200, GetFactoryResetRegisterValue(svcreFiTem)));
            }
            return listValue;
        }
    }
}
