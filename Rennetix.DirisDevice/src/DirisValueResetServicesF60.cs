/*
 * Extends the L60 reset handling with partial energy and partial tariff meter resets. On update it
 * publishes four reset groups: partial energies, partial tariff meters, and two min/max groups.
 * When writing, it keeps the base write list and appends two more writes. Their addresses are
 * shifted by the load number passed in, and their values are the selected counter combinations
 * computed by DirisValueResetServicesIxx.
 */
using Services = Rennetix.Services;
using System.Collections.Generic;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueResetServicesF60 : DirisValueResetServicesL60
    {
        /// <summary>
        /// This is the base address of the partial energy reset for load 1. Higher loads add
        /// PARTIAL_ENERGIES_METERS_RESET_LOAD_OFFSET per step.
        /// </summary>
        protected const ushort PARTIAL_ENERGIES_METERS_RESET_ADDR = 0x4650; // 18000
        /// <summary>
        /// This is the base address of the partial tariff reset. It is shifted by the same per-load
        /// offset as the energy reset.
        /// </summary>
        protected const ushort PARTIAL_TARIFF_METERS_RESET_ADDR = 0x4C40;
        private const ushort PARTIAL_ENERGIES_METERS_RESET_LOAD_OFFSET = 0x0001;

        public DirisValueResetServicesF60()
        {
            this.m_protoValue = new ModBusValue();
            this.m_serviceValue = new CResetServices();
        }

        /// <summary>
        /// Replaces the whole offered list on each update, in a fixed order of four groups.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            IResetService partialResetService = DirisValueResetServicesIxx.RetrievesPartialEnergyResetServices();
            IResetService partialTariffResetService = DirisValueResetServicesIxx.RetrievesPartialTariffMeterResetServices();
            IResetService minMaxAvgResetService = this.RetrievesIsomAvgMinMaxResetServices();
            IResetService minMaxResetService = this.RetrievesIsomMinMaxResetServices();

            (this.m_serviceValue as CResetServices).AvailableValues = new List<IResetService>() { partialResetService, partialTariffResetService, minMaxAvgResetService, minMaxResetService };
        }





        /// <summary>
        /// The base writes come first, then the two partial writes are appended. A value that is
        /// not a CResetServices returns only the base list.
        /// </summary>
        protected override List<WriteParameter> GetWriteParameters(string s_dev_name, Protocol.ServiceCfg service, Services.CValue value, object param)
        {
            // initialisation of the address for the correct load page
            ushort addressOffset = 0;
            List<WriteParameter> lstWriteParameters = base.GetWriteParameters(s_dev_name, service, value, param);

            CResetServices service_reset = value as CResetServices;
            if (service_reset != null)
            {
                CLoadNumberParam param_pageNumber = param as CLoadNumberParam;
                if (param_pageNumber != null)
                               {
                    // Load 1, a load of 0 or less, and a missing CLoadNumberParam all give offset
                    // 0. Load 3 gives (3 − 1) × 1 = 2, so the energy reset goes to 0x4652.
                    addressOffset = (param as CLoadNumberParam).LoadNumber > 1 ? (ushort)(((param as CLoadNumberParam).LoadNumber - 1) * PARTIAL_ENERGIES_METERS_RESET_LOAD_OFFSET) : (ushort)0;
                }
                // write parameter to reset the partial energies
                lstWriteParameters.Add(new WriteParameter((ushort)(PARTIAL_ENERGIES_METERS_RESET_ADDR + addressOffset), DirisValueResetServicesIxx.GetCombinationPartialCounters(service_reset)));
                // write parameter to reset the partial tariff energies
                lstWriteParameters.Add(new WriteParameter((ushort)(PARTIAL_TARIFF_METERS_RESET_ADDR + addressOffset), DirisValueResetServicesIxx.GetCombinationPartialTariffMeter(service_reset)));

            }
            return lstWriteParameters;

        }

    }
}
