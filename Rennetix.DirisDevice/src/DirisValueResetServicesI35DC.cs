/*
 * Offers the I35DC resets and turns a selection into Modbus writes. UpdateServiceValue sets eight
 * entries from the inherited Retrieves methods in a fixed order. GetWriteParameters appends five
 * registers to the base list: average min/max, memory events, min/max, partial tariff and factory
 * reset. A CLoadNumberParam above 1 shifts three of these addresses by a multiple of
 * MIN_MAX_RESET_LOAD_OFFSET, and no network min/max register is written, unlike the B30 list.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Collections.Generic;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Reset service for the I35DC model.
    /// </summary>
    public class DirisValueResetServicesI35DC : DirisValueResetServicesIxx
    {
        #region CONSTRUCTOR
        public DirisValueResetServicesI35DC()
        {
            m_protoValue = new ModBusValue();
            // UpdateServiceValue casts this field to CResetServices, so it must stay of that type.
            m_serviceValue = new CResetServices();
        }
        #endregion

        #region GENERIC READ/WRITE METHODS
        /// <summary>
        /// The order of this list is the order shown for the available resets.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {   
            // A new list is assigned on each call, so entries from an earlier call are replaced
            // rather than accumulated.
            IResetService energyReset = RetrievesPartialEnergyResetServices();
            IResetService minMaxReset = RetrievesMinMaxResetServices();
            IResetService dirisCounter = RetrievesPartialTimeCounterResetServices();
            IResetService curveReset  = RetrievesLoadCurveResetServices();
            IResetService factoryReset = RetrievesFactoryResetServices();
            IResetService meterReset  = RetrievesPartialTariffMeterResetServices();
            IResetService eventReset  = RetrievesMemoryEventsResetServices();
            IResetService avgMinMax   = RetrievesAvgMinMaxResetServices();
            ((CResetServices)m_serviceValue).AvailableValues = new List<IResetService>{energyReset, minMaxReset, dirisCounter, curveReset, factoryReset, meterReset, eventReset, avgMinMax };
        }

        protected override List<WriteParameter> GetWriteParameters(string s_dev_name, ServiceCfg service, CValue value, object param)
        {
            // Stays 0 unless param is a CLoadNumberParam with LoadNumber above 1.
            ushort addressOffset = 0;

            // Entries added below follow the base parameters, and the factory reset register is
            // added last.
            List<WriteParameter> writeParameters = base.GetWriteParameters(s_dev_name, service, value, param);
            // Null when value is some other CValue, and then only the base list is returned.
            CResetServices serviceValue = value as CResetServices;

            if (serviceValue != null)
            {
                CLoadNumberParam loadParam = param as CLoadNumberParam;
                if (loadParam != null)
                {
                    // Load 1 or below keeps the base addresses; load n adds (n - 1) *
                    // MIN_MAX_RESET_LOAD_OFFSET, e.g. load 3 adds twice the offset.
                    addressOffset = (param as CLoadNumberParam).LoadNumber <= 1 ? (ushort)0 : (ushort)(((param as CLoadNumberParam).LoadNumber - 1) * MIN_MAX_RESET_LOAD_OFFSET);
                }
                // Only the average, min/max and partial tariff registers move with the load;
                // memory events and factory reset stay at fixed addresses.
                writeParameters.Add(new WriteParameter((ushort)(AVG_MIN_MAX_RESET_ADDRESS + addressOffset), GetCombinationAvgMinMaxReset(serviceValue)));
                // The write order here differs from B30: memory events comes between the average
                // min/max and min/max registers.
                writeParameters.Add(new WriteParameter(MEMORY_EVENTS_RESET_ADDR, GetCombinationMemoryEvents(serviceValue)));
                writeParameters.Add(new WriteParameter((ushort)(MIN_MAX_RESET_ADDRESS + addressOffset), GetCombinationMinMaxReset(serviceValue)));
                writeParameters.Add(new WriteParameter((ushort)(PARTIAL_TARIFF_METERS_RESET_ADDR + addressOffset), GetCombinationPartialTariffMeter(serviceValue)));
                writeParameters.Add(new WriteParameter(SAVE_REGISTER_ADDRESS, GetFactoryResetRegisterValue(serviceValue)));
            }
            return writeParameters;
        }

        #endregion
    }
}
