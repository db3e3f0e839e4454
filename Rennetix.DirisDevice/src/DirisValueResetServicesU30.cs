/*
 * Builds the reset choices for this device and turns a selection into register writes.
 * UpdateServiceValue offers five services: memory events, partial time counter, network min/max,
 * network average min/max and factory reset. These mix helpers from this class, from the Uxx base
 * and from the static Ixx methods. GetWriteParameters produces one word per register by calling
 * the combination methods, and each of those ORs together bit flags for the parameter names it
 * recognises. The methods here add THD, crest-factor and average entries on top of the Uxx
 * behaviour.
 */
using System;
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
    /// Class implementing reset services for Diris U30
    /// </summary>
    public class DirisValueResetServicesU30 : DirisValueResetServicesUxx
    {
        public DirisValueResetServicesU30()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CResetServices();
        }

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            IResetService svcEvents = RetrievesMemoryEventsResetServices();
            IResetService svcNetworkMinMax = RetrievesNetworkMinMaxResetServices();
            IResetService svcNetworkAVGMinMax = RetrievesNetworkAvgMinMaxResetServices();
            IResetService svcCustomizablleTimeCounter = DirisValueResetServicesIxx.RetrievesPartialTimeCounterResetServices();
            IResetService svcFactoryReset = DirisValueResetServicesIxx.RetrievesFactoryResetServices();

            CResetServices current = m_serviceValue as CResetServices;
            // The list is replaced on every update, so repeated calls do not pile up duplicates.
            // The Add order is the order in which the choices are offered.
            current.AvailableValues = new List<IResetService>();
            current.AvailableValues.Add(svcEvents);
            current.AvailableValues.Add(svcCustomizablleTimeCounter);
            current.AvailableValues.Add(svcNetworkMinMax);
            current.AvailableValues.Add(svcNetworkAVGMinMax);
            current.AvailableValues.Add(svcFactoryReset);
        }

        protected override List<WriteParameter> GetWriteParameters(string s_dev_name, ServiceCfg service, CValue value, object param)
        {
            List<WriteParameter> registersToWrite = new List<WriteParameter>();
            CResetServices rstService = value as CResetServices;

            if (rstService != null)
            {
                // Every register gets an entry whether or not a matching service was selected. An
                // unselected register carries whatever word its helper returns when nothing
                // matches.
                registersToWrite.Add(new WriteParameter(528, DirisValueResetServicesIxx.GetCombinationTimeCounterPartial(rstService)));
                registersToWrite.Add(new WriteParameter(544, GetCombinationMemoryEvents(rstService)));
                // Min/max and average min/max go to separate registers, 37745 and 37744, each fed
                // by one of the combination methods below.
                registersToWrite.Add(new WriteParameter(37745, GetCombinationNetworkMinMaxReset(rstService)));
                registersToWrite.Add(new WriteParameter(37744, GetCombinationNetworkAvgMinMaxReset(rstService)));
                registersToWrite.Add(new WriteParameter(57856, DirisValueResetServicesIxx.GetFactoryResetRegisterValue(rstService)));
            }
            // A value that is not CResetServices gives an empty list.
            return registersToWrite;
        }

        /// <summary>
        /// Extends the Uxx V, U and F maximum names with THD and crest-factor maxima for each phase
        /// voltage and each line-to-line voltage. Selection is matched by name, so these strings
        /// must match what the combination helpers search for.
        /// </summary>
        public override IResetService RetrievesNetworkMinMaxResetServices()
        {
            IResetService svcNetworkMinMax = new CResetService();
            svcNetworkMinMax.ResetParameters.Add(NETWORK_V_MAX_RESET_SERVICE_NAME);
            svcNetworkMinMax.ResetParameters.Add(NETWORK_U_MAX_RESET_SERVICE_NAME);
            svcNetworkMinMax.ResetParameters.Add(NETWORK_F_MAX_RESET_SERVICE_NAME);
            svcNetworkMinMax.ResetParameters.Add(typeof(INetworkTHDV1MaxInst).FullName.ToString());
            svcNetworkMinMax.ResetParameters.Add(typeof(INetworkTHDV2MaxInst).FullName.ToString());
            svcNetworkMinMax.ResetParameters.Add(typeof(INetworkTHDV3MaxInst).FullName.ToString());
            svcNetworkMinMax.ResetParameters.Add(typeof(INetworkTHDU12MaxInst).FullName.ToString());
            svcNetworkMinMax.ResetParameters.Add(typeof(INetworkTHDU23MaxInst).FullName.ToString());
            svcNetworkMinMax.ResetParameters.Add(typeof(INetworkTHDU31MaxInst).FullName.ToString());
            svcNetworkMinMax.ResetParameters.Add(typeof(INetworkCrestFactorU12MaxInst).FullName.ToString());
            svcNetworkMinMax.ResetParameters.Add(typeof(INetworkCrestFactorU23MaxInst).FullName.ToString());
            svcNetworkMinMax.ResetParameters.Add(typeof(INetworkCrestFactorU31MaxInst).FullName.ToString());
            svcNetworkMinMax.ResetParameters.Add(typeof(INetworkCrestFactorV1MaxInst).FullName.ToString());
            svcNetworkMinMax.ResetParameters.Add(typeof(INetworkCrestFactorV2MaxInst).FullName.ToString());
            svcNetworkMinMax.ResetParameters.Add(typeof(INetworkCrestFactorV3MaxInst).FullName.ToString());
            return svcNetworkMinMax;
        }

        /// <summary>
        /// Average counterpart of the min/max service. Each name here is matched by one of the Uxx
        /// average helpers, which set 0x01 for V, 0x02 for U and 0x08 for F.
        /// </summary>
        public virtual IResetService RetrievesNetworkAvgMinMaxResetServices()
        {
            IResetService svcNetworkAvgMinMax = new CResetService();
            svcNetworkAvgMinMax.ResetParameters.Add(NETWORK_V_AVG_RESET_SERVICE_NAME);
            svcNetworkAvgMinMax.ResetParameters.Add(NETWORK_U_AVG_RESET_SERVICE_NAME);
            svcNetworkAvgMinMax.ResetParameters.Add(NETWORK_F_AVG_RESET_SERVICE_NAME);
            return svcNetworkAvgMinMax;
        }

        /// <summary>
        /// ORs the per-quantity words into a single register word. V, U and F contribute 0x01, 0x02
        /// and 0x08 through the Uxx helpers, and the THD and crest-factor helpers add their own
        /// flags. For example, selecting the V and F maxima gives 0x09 for the V/U/F part.
        /// </summary>
        public override ushort GetCombinationNetworkMinMaxReset(CResetServices serviceValue)
        {
            return (ushort)(DirisValueResetServicesUxx.GetCombinationNetworkMinMaxVReset(serviceValue) |
                       DirisValueResetServicesUxx.GetCombinationNetworkMinMaxUReset(serviceValue) |
                       DirisValueResetServicesUxx.GetCombinationNetworkMinMaxFReset(serviceValue) |
                       DirisValueResetServicesIxx.GetCombinationNetworkTHDVMaxMinReset(serviceValue) |
                       DirisValueResetServicesIxx.GetCombinationNetworkTHDUMaxMinReset(serviceValue) |
                       DirisValueResetServicesIxx.GetCombinationNetworkCrestFactorVMaxMinReset(serviceValue) |
                       DirisValueResetServicesIxx.GetCombinationNetworkCrestFactorUMaxMinReset(serviceValue));
        }

        public virtual ushort GetCombinationNetworkAvgMinMaxReset(CResetServices serviceValue)
        {
            // Uses the same scheme for averages, so selecting the V and U averages gives 0x01 |
            // 0x02 = 0x03.
            return (ushort)(DirisValueResetServicesUxx.GetCombinationNetworkAvgMinMaxVReset(serviceValue) |
                            DirisValueResetServicesUxx.GetCombinationNetworkAvgMinMaxUReset(serviceValue) |
                            DirisValueResetServicesUxx.GetCombinationNetworkAvgMinMaxFReset(serviceValue));
        }
    }
}
