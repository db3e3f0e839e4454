/*
 * Base reset-service behaviour for a device family. It offers system events, partial time counter
 * and factory reset, and maps a selection to three register words. It also holds the network V, U
 * and frequency maximum and average names, plus static helpers that subclasses use to turn a
 * selection into bit flags. Each helper scans the parameter names of every selected service for
 * one name and sets a single bit when it finds it.
 */
using System;
using System.Linq;
using Rennetix.Device;
using System.Collections.Generic;
using Rennetix.Services;
using Rennetix.Protocol;
using Rennetix.Services.Counters;
using Rennetix.Services.Quality;
using Rennetix.Services.Statistic;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Class implementing reset services for Diris Uxx
    /// </summary>
    public class DirisValueResetServicesUxx : DirisValueResetServicesIxx
    {
        /// <summary>
        /// These names are matched by substring against the selected services' parameter names. The
        /// max and avg sets do not overlap, because no max name occurs inside an avg name.
        /// </summary>
        protected const string NETWORK_V_MAX_RESET_SERVICE_NAME = "Rennetix.Services.Statistic.INetworkV1MaxInst";
        protected const string NETWORK_U_MAX_RESET_SERVICE_NAME = "Rennetix.Services.Statistic.INetworkU12MaxInst";
        protected const string NETWORK_F_MAX_RESET_SERVICE_NAME = "Rennetix.Services.Statistic.INetworkFreqMaxInst";
        protected const string NETWORK_V_AVG_RESET_SERVICE_NAME = "Rennetix.Services.Statistic.INetworkV1AvgMaxInst";
        protected const string NETWORK_U_AVG_RESET_SERVICE_NAME = "Rennetix.Services.Statistic.INetworkU12AvgMaxInst";
        protected const string NETWORK_F_AVG_RESET_SERVICE_NAME = "Rennetix.Services.Statistic.INetworkFreqAvgMaxInst";

        public DirisValueResetServicesUxx()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CResetServices();
        }

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            // System events are offered here, where U30 offers memory events instead.
            IResetService svcSystemEvents = RetrievesSystemEventsAlarmResetServices();
            IResetService svcCustomizablleTimeCounter = DirisValueResetServicesIxx.RetrievesPartialTimeCounterResetServices();
            IResetService svcFactoryReset = DirisValueResetServicesIxx.RetrievesFactoryResetServices();

            CResetServices current = m_serviceValue as CResetServices;
            // The list is replaced on every update, so the three choices never accumulate.
            current.AvailableValues = new List<IResetService>();
            current.AvailableValues.Add(svcSystemEvents);
            current.AvailableValues.Add(svcCustomizablleTimeCounter);
            current.AvailableValues.Add(svcFactoryReset);
        }

        protected override List<WriteParameter> GetWriteParameters(string s_dev_name, ServiceCfg service, CValue value, object param)
        {
            List<WriteParameter> registersToWrite = new List<WriteParameter>();
            CResetServices rstService = value as CResetServices;

            if (rstService != null)
            {
                // Three words are produced: partial time counter at 528, events at 544 and factory
                // reset at 57856. Other value types get an empty list.
                registersToWrite.Add(new WriteParameter(528, DirisValueResetServicesIxx.GetCombinationTimeCounterPartial(rstService)));
                registersToWrite.Add(new WriteParameter(544, GetCombinationMemoryEvents(rstService)));
                registersToWrite.Add(new WriteParameter(57856, DirisValueResetServicesIxx.GetFactoryResetRegisterValue(rstService)));
            }
            return registersToWrite;
        }
        
        /// <summary>
        /// For each selected service, Where keeps the parameter names that contain the frequency
        /// maximum name, and Select maps each of them to regVal | 0x08. FirstOrDefault gives that
        /// value, or 0 when nothing matches, so OR-ing leaves regVal unchanged on no match. One
        /// matching service gives 0x08, and several still give 0x08.
        /// </summary>
        protected static ushort GetCombinationNetworkMinMaxFReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0;
            // SelectedValues must be a non-null List, because ForEach is called on it directly.
            serviceValue.SelectedValues.ForEach(item => 
            {
                regVal |= item.ResetParameters.Where(serviceName => serviceName.Contains(NETWORK_F_MAX_RESET_SERVICE_NAME)).Select(svc => (ushort)(regVal | 0x08)).FirstOrDefault();
            });
            return regVal;
        }

        /// <summary>
        /// Same pattern as the frequency helper, using bit 0x02 for the line-to-line voltage
        /// maximum.
        /// </summary>
        protected static ushort GetCombinationNetworkMinMaxUReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0;
            serviceValue.SelectedValues.ForEach(item =>
            {
                regVal |= item.ResetParameters.Where(serviceName => serviceName.Contains(NETWORK_U_MAX_RESET_SERVICE_NAME)).Select(svc => (ushort)(regVal | 0x02)).FirstOrDefault();
            });
            return regVal;
        }

        /// <summary>
        /// Same pattern, using bit 0x01 for the phase voltage maximum.
        /// </summary>
        protected static ushort GetCombinationNetworkMinMaxVReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0;
            serviceValue.SelectedValues.ForEach(item =>
            {
                regVal |= item.ResetParameters.Where(serviceName => serviceName.Contains(NETWORK_V_MAX_RESET_SERVICE_NAME)).Select(svc => (ushort)(regVal | 0x01)).FirstOrDefault();
            });
            return regVal;
        }

        // Avg instead Max registers
        protected static ushort GetCombinationNetworkAvgMinMaxFReset(CResetServices serviceValue)
        {
            // The average helpers reuse the maximum bits 0x08, 0x02 and 0x01. They are kept apart
            // by the names they match and by the register the caller writes their word to.
            ushort regVal = 0x0;
            serviceValue.SelectedValues.ForEach(item =>
            {
                regVal |= item.ResetParameters.Where(serviceName => serviceName.Contains(NETWORK_F_AVG_RESET_SERVICE_NAME)).Select(svc => (ushort)(regVal | 0x08)).FirstOrDefault();
            });
            return regVal;
        }

        protected static ushort GetCombinationNetworkAvgMinMaxUReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0;
            serviceValue.SelectedValues.ForEach(item =>
            {
                regVal |= item.ResetParameters.Where(serviceName => serviceName.Contains(NETWORK_U_AVG_RESET_SERVICE_NAME)).Select(svc => (ushort)(regVal | 0x02)).FirstOrDefault();
            });
            return regVal;
        }

        protected static ushort GetCombinationNetworkAvgMinMaxVReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0;
            serviceValue.SelectedValues.ForEach(item =>
            {
                regVal |= item.ResetParameters.Where(serviceName => serviceName.Contains(NETWORK_V_AVG_RESET_SERVICE_NAME)).Select(svc => (ushort)(regVal | 0x01)).FirstOrDefault();
            });
            return regVal;
        }
    }
}
