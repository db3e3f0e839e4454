/*
 * Builds the list of resets the B30 offers and turns a selected set into Modbus register writes.
 * UpdateServiceValue fills AvailableValues with nine entries taken from the inherited Retrieves
 * methods. GetWriteParameters starts from the base list and appends six registers, each holding a
 * value combined from the selection. A CLoadNumberParam shifts the min/max, average min/max and
 * partial tariff addresses, while the network, memory events and factory reset registers stay
 * fixed.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Collections.Generic;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Reset service for the B30 model, which also offers network min/max reset.
    /// </summary>
    public class DirisValueResetServicesB30 : DirisValueResetServicesIxx
    {
        #region CONSTRUCTOR
        public DirisValueResetServicesB30()
        {
            // UpdateServiceValue casts m_serviceValue to CResetServices, so this field must stay
            // of that type.
            m_protoValue = new ModBusValue();
            m_serviceValue = new CResetServices();
        }
        #endregion

        #region GENERIC READ/WRITE METHODS
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // A new list is assigned on each call, so earlier entries are replaced rather than
            // added to.
            IResetService energyReset   = RetrievesPartialEnergyResetServices();
            IResetService avgMinMax     = RetrievesAvgMinMaxResetServices();
            IResetService minMaxReset   = RetrievesMinMaxResetServices();
            IResetService dirisCounter  = RetrievesPartialTimeCounterResetServices();
            IResetService curveReset    = RetrievesLoadCurveResetServices();
            IResetService eventReset    = RetrievesMemoryEventsResetServices();
            IResetService networkReset  = RetrievesNetworkMinMaxResetServices();
            IResetService meterReset    = RetrievesPartialTariffMeterResetServices();
            IResetService factoryReset  = RetrievesFactoryResetServices();
            ((CResetServices)m_serviceValue).AvailableValues = new List<IResetService> { energyReset, avgMinMax, minMaxReset, dirisCounter, curveReset, eventReset, networkReset, meterReset, factoryReset};
        }
        protected override List<WriteParameter> GetWriteParameters(string s_dev_name, ServiceCfg service, CValue value, object param)
        {
            // Stays 0 when param is not a CLoadNumberParam, so the load-shifted registers keep
            // their base addresses.
            ushort addressOffset = 0;

            // The registers below are appended after whatever the base class lists.
            List<WriteParameter> writeParameters = base.GetWriteParameters(s_dev_name, service, value, param);
            CResetServices serviceValue = value as CResetServices;

            if (serviceValue != null)
            {
                CLoadNumberParam loadParam = param as CLoadNumberParam;
                if (loadParam != null)
                {
                    // Load 1 or below keeps the base addresses; load n adds (n - 1) *
                    // MIN_MAX_RESET_LOAD_OFFSET.
                    addressOffset = (param as CLoadNumberParam).LoadNumber <= 1 ? (ushort)0 : (ushort)(((param as CLoadNumberParam).LoadNumber - 1) * MIN_MAX_RESET_LOAD_OFFSET);
                }
                // Each register is added whatever the selection, with the value its combination
                // method computes from serviceValue.
                writeParameters.Add(new WriteParameter((ushort)(MIN_MAX_RESET_ADDRESS + addressOffset), GetCombinationMinMaxReset(serviceValue)));
                writeParameters.Add(new WriteParameter((ushort)(AVG_MIN_MAX_RESET_ADDRESS + addressOffset), GetCombinationAvgMinMaxReset(serviceValue)));
                writeParameters.Add(new WriteParameter((ushort)(PARTIAL_TARIFF_METERS_RESET_ADDR + addressOffset), GetCombinationPartialTariffMeter(serviceValue)));
                // Network min/max uses a fixed address and is not shifted by the load.
                writeParameters.Add(new WriteParameter(NETWORK_MIN_MAX_RESET_ADDRESS, GetCombinationNetworkMinMaxReset(serviceValue)));
                writeParameters.Add(new WriteParameter(MEMORY_EVENTS_RESET_ADDR, GetCombinationMemoryEvents(serviceValue)));
                // The factory reset register is added last, after all other resets in the list.
                writeParameters.Add(new WriteParameter(SAVE_REGISTER_ADDRESS, GetFactoryResetRegisterValue(serviceValue)));
            }
            // When value is not a CResetServices, only the base parameters are returned.
            return writeParameters;
        }

        #endregion

    }
}
