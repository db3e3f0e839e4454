/*
 * Extends DirisValueResetServicesIxx for a four-input IO device that has per-input tariff pulse
 * and hour fraction meters. Six reset options are offered. A write starts from the base entries
 * and appends four tariff register writes and four hour fraction writes, then memory events and
 * save register entries. Each per-input register gets the same word, which is set from whether any
 * selected option names the matching interface.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Services.Counters;
using System.Collections.Generic;
using System.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueResetServicesIO10 : DirisValueResetServicesIxx
    {
        #region CONSTANTS
        //Additional registers for IO10 Modbus Protocol
        protected const ushort IO_PARTIAL_TARIFF_METERS_RESET_ADDR = 0x8200;
        /// <summary>
        /// Written to every input's tariff register when the tariff pulse reset is selected.
        /// </summary>
        protected const ushort IO_PARTIAL_TARIFF_METERS_RESET_VAL = 0xFE;
        /// <summary>
        /// Per-input stride, so inputs 0 to 3 sit at 0x8200, 0x8221, 0x8242 and 0x8263.
        /// </summary>
        protected const ushort IO_PARTIAL_TARIFF_METERS_RESET_OFFSET = 0x21;
        protected const ushort IO_HOUR_FRACTION_RESET_ADDR = 0x4EA0;
        protected const ushort IO_HOUR_FRACTION_RESET_VAL = 0x1;
        /// <summary>
        /// Per-input stride, so inputs 0 to 3 sit at 0x4EA0, 0x4EA4, 0x4EA8 and 0x4EAC.
        /// </summary>
        protected const ushort IO_HOUR_FRACTION_RESET_OFFSET = 0x4;
  
        protected const int NUMBER_OF_INPUTS = 4;

        #endregion

        #region CONSTRUCTOR
        public DirisValueResetServicesIO10()
        {
            m_protoValue            = new ModBusValue();
            m_serviceValue          = new CResetServices();
        }
        #endregion

        #region GENERIC READ/WRITE METHODS
        /// <summary>
        /// Option order is time counter, hour fraction, alarm history, tariff pulse, factory, then
        /// breaker trip count. The direct cast throws InvalidCastException if m_serviceValue is not
        /// a CResetServices.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            IResetService dirisCounter  = RetrievesPartialTimeCounterResetServices();
            IResetService hfReset       = RetrievesHFMeteringResetServices();
            IResetService alarmsReset   = RetrievesAlarmsHistoryResetServices();
            IResetService pulseReset    = RetrievesPartialTariffPulseResetServices();
            IResetService factoryReset  = RetrievesFactoryResetServices();
            IResetService breakerReset  = RetrievesBreakerTripCountResetServices(); 
            ((CResetServices)m_serviceValue).AvailableValues = new List<IResetService> { dirisCounter, hfReset, alarmsReset, pulseReset, factoryReset, breakerReset };
        }

        /// <summary>
        /// When value is a CResetServices, appends ten entries to the base list. Resets that are
        /// not selected still get entries, with a 0 word.
        /// </summary>
        protected override List<WriteParameter> GetWriteParameters(string s_dev_name, ServiceCfg service, CValue value, object param)
        {
            List<WriteParameter> writeParameters = base.GetWriteParameters(s_dev_name, service, value, param);
            CResetServices serviceValue = value as CResetServices;
            if (serviceValue != null)
            {
                ushort partialTariffRegVal = GetPartialTariffMeterRegVal(serviceValue);
                for (int i = 0; i < NUMBER_OF_INPUTS; i++)
                {
                    // The sum is an int and is cast back to ushort for the register address.
                    writeParameters.Add(new WriteParameter((ushort)(IO_PARTIAL_TARIFF_METERS_RESET_ADDR + i * IO_PARTIAL_TARIFF_METERS_RESET_OFFSET), partialTariffRegVal));
                }
                ushort hourFractionRegVal = GetHourFractionRegVal(serviceValue);
                for (int i = 0; i < NUMBER_OF_INPUTS; i++)
                {
                    writeParameters.Add(new WriteParameter((ushort)(IO_HOUR_FRACTION_RESET_ADDR + i * IO_HOUR_FRACTION_RESET_OFFSET), hourFractionRegVal));
                }
                // MEMORY_EVENTS_RESET_ADDR here is the inherited member, not the Gxx 0x9D00
                // constant, because this class derives from DirisValueResetServicesIxx.
                writeParameters.Add(new WriteParameter(MEMORY_EVENTS_RESET_ADDR, GetCombinationMemoryEvents(serviceValue)));
               
                writeParameters.Add(new WriteParameter(SAVE_REGISTER_ADDRESS, GetFactoryResetRegisterValue(serviceValue)));
            }
            return writeParameters;
        }

        #endregion

        #region SERVICES AND THEIR CORRESPONDING MODBUS RESET PARAMETERS
        /// <summary>
        /// Virtual so that a subclass can change what this option names. Each of these three
        /// methods builds a one-name option.
        /// </summary>
        protected virtual IResetService RetrievesAlarmsHistoryResetServices()
        {
            IResetService alarmReset = new CResetService();
            alarmReset.ResetParameters.Add(typeof(IAlarmHistory).FullName.ToString());
            return alarmReset;
        }
        protected virtual IResetService RetrievesHFMeteringResetServices()
        {
            IResetService hfReset = new CResetService();
            hfReset.ResetParameters.Add(typeof(IPartialHourFractionCounter).FullName.ToString());
            return hfReset;
        }
        protected virtual IResetService RetrievesPartialTariffPulseResetServices()
        {
            IResetService pulseReset = new CResetService();
            pulseReset.ResetParameters.Add(typeof(IPulseByTariff).FullName.ToString());
            return pulseReset;
        }

        #endregion

        #region AUXILIAR
        /// <summary>
        /// Matches the short type name IPulseByTariff with Contains, unlike the full names used for
        /// the Gxx slaves. The Select side effect sets regVal to 0xFE once any selected name
        /// matches, otherwise it stays 0.
        /// </summary>
        protected static ushort GetPartialTariffMeterRegVal(CResetServices serviceValue)
        {
            ushort regVal = 0;
            serviceValue.SelectedValues.ForEach(item =>
            {
                regVal |= item.ResetParameters.Where(serviceName => serviceName.Contains(typeof(IPulseByTariff).Name))
                                             .Select(svc => regVal |= IO_PARTIAL_TARIFF_METERS_RESET_VAL)
                                             .FirstOrDefault();
            });
            return regVal;
        }
        /// <summary>
        /// Same pattern on the IPartialHourFractionCounter short name, giving 1 or 0.
        /// </summary>
        protected static ushort GetHourFractionRegVal(CResetServices serviceValue)
        {
            ushort regVal = 0;
            serviceValue.SelectedValues.ForEach(item =>
            {
                regVal |= item.ResetParameters.Where(serviceName => serviceName.Contains(typeof(IPartialHourFractionCounter).Name))
                                             .Select(svc => regVal |= IO_HOUR_FRACTION_RESET_VAL)
                                             .FirstOrDefault();
            });
            return regVal;
        }
        #endregion
    }
}
