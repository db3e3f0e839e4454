/*
 * Lists eight reset choices for this device model and converts a selected reset set into Modbus
 * register writes. UpdateServiceValue rebuilds the available entries. GetWriteParameters appends
 * five writes after the base list: three at 0x4E81, 0x4E82 and 0x4E83, all moved by the same load
 * offset, plus two at the fixed addresses 0x220 and 0xE200.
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
    public class DirisValueResetServicesI45 : DirisValueResetServicesIxx
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DirisValueResetServicesI45()
            :
            base()
        {
            // This field must remain a CResetServices, because UpdateServiceValue casts it and
            // assigns through the result.
            m_protoValue = new ModBusValue();
            m_serviceValue = new CResetServices();
        }

        /// <summary>
        /// update service value
        /// </summary>
        /// <param name="cacheParam">The cache parameter.</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            IResetService partialEnergy = RetrievesPartialEnergyResetServices();
            IResetService minMax = RetrievesMinMaxResetServices();
            IResetService partialTimeCounter = RetrievesPartialTimeCounterResetServices();
            IResetService loadCurve = RetrievesLoadCurveResetServices();
            IResetService factory = RetrievesFactoryResetServices();
            IResetService partialTariffMeter = RetrievesPartialTariffMeterResetServices();
            IResetService memoryEventsAlarms = RetrievesMemoryEventsResetServices();
            // The list keeps the same order as these retrievals; there is no system events alarm
            // entry here.
            IResetService acgMinMax = RetrievesAvgMinMaxResetServices();

            (m_serviceValue as CResetServices).AvailableValues = new List<IResetService>
            {
                partialEnergy,
                minMax,
                partialTimeCounter,
                loadCurve,
                factory,
                partialTariffMeter,
                memoryEventsAlarms,
                acgMinMax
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
            // It stays 0 whenever the value or param type checks fail.
            ushort loadNum = 0;
            List<WriteParameter> listValue = base.GetWriteParameters(s_dev_name, service, value, param);

            CResetServices svcreFiTem = value as CResetServices;
            if (svcreFiTem != null)
            {
                // Without a CLoadNumberParam, every load-dependent write uses its unshifted
                // address.
                CLoadNumberParam loadNumberParam = param as CLoadNumberParam;

                if (loadNumberParam != null)
                {
                    // For example, LoadNumber 3 yields (3 - 1) * 2048 = 4096 (0x1000), moving the
                    // three writes to 0x5E81, 0x5E82 and 0x5E83; LoadNumber 1 or less adds
                    // nothing.
                    loadNum = (param as CLoadNumberParam).LoadNumber > 1 ? (ushort)(((param as CLoadNumberParam).LoadNumber - 1) * 2048) : (ushort)0x00;
                }

                // All three load registers share one offset, so they stay adjacent. The 0x220
                // write is interleaved in the list, so entries are not in address order.
                listValue.Add(new WriteParameter((ushort)(0x4E81 + loadNum), GetCombinationAvgMinMaxReset(svcreFiTem)));
                listValue.Add(new WriteParameter(0x220, GetCombinationMemoryEvents(svcreFiTem)));
                listValue.Add(new WriteParameter((ushort)(0x4E82 + loadNum), GetCombinationMinMaxReset(svcreFiTem)));
                listValue.Add(new WriteParameter((ushort)(0x4E83 + loadNum), GetCombinationPartialTariffMeter(svcreFiTem)));
                // The factory write is always the final entry in the returned list.
                listValue.Add(new WriteParameter(0xE200, GetFactoryResetRegisterValue(svcreFiTem)));
            }
            return listValue;
        }
    }
}
