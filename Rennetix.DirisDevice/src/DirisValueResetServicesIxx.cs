/*
 * Turns reset selections into Modbus register writes for a Diris device. Each reset service is a
 * list of parameter strings, mostly namespace-qualified interface names, and the GetCombination
 * methods search the strings of every selected service for known short interface names or fixed
 * service-name constants, returning either a whole register word or a bit mask. UpdateServiceValue
 * offers two of the Retrieves builders as the available choices in the shared m_serviceValue, and
 * GetWriteParameters turns the selection into three address-value pairs: partial energies, partial
 * time counter and trip count. InternalWriteServiceForced then writes the unlock key, each pair in
 * list order and finally the save command, and it skips that save when a factory restore was aimed
 * at the save register. Builders and matchers are tied only by string content, so a parameter
 * string that no matcher contains leads to no register value.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Services.Energy;
using Rennetix.Services.Metrology;
using Rennetix.Services.Quality;
using Rennetix.Services.Setup;
using Rennetix.Services.Statistic;
using Rennetix.Services.States;
using Rennetix.Manager;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Maps the selected reset services to values for reset registers that are addressed by Modbus
    /// register number. Those values are then written after an unlock and followed by a save.
    /// </summary>
    public class DirisValueResetServicesIxx : DirisValueReset
    {
        #region Constantes

        /// <summary>
        /// Register and key for the unlock step. InternalWriteServiceForced writes no reset
        /// register unless the write to this address returns a successful result first, so changing
        /// either constant stops every reset request before its first register write.
        /// </summary>
        protected const ushort UNLOCK_REGISTER_ADDRESS = 0xE300;
        protected const ushort UNLOCK_REGISTER_VAL = 0x1AA9;
        /// <summary>
        /// A single register takes three different commands: SaveRegister writes SAVE_VALUE,
        /// ResetDevice writes RESET_VALUE, and a factory restore request writes
        /// RESTORE_FACTORY_VALUE here. The write path tells a restore apart from an ordinary
        /// register write only by this address combined with the 0xE5 value, so the two constants
        /// must stay in step with GetFactoryResetRegisterValue.
        /// </summary>
        protected const ushort SAVE_REGISTER_ADDRESS = 0xE200;
        protected const ushort SAVE_VALUE = 0xA1;
        protected const ushort RESET_VALUE = 0xB2;
        protected const ushort RESTORE_FACTORY_VALUE = 0xE5;
        protected const ushort PARTIAL_ENERGIES_METERS_RESET_ADDR = 0x4E80;
        /// <summary>
        /// Per-load stride for the partial-energy register: load n sits (n - 1) * 0x0800 above load
        /// 1, so load 2 adds 0x0800 and load 4 adds 0x1800. GetWriteParameters applies the stride
        /// to the start address from the service configuration.
        /// </summary>
        protected const ushort PARTIAL_ENERGIES_METERS_RESET_LOAD_OFFSET = 0x0800;
        protected const ushort MIN_MAX_RESET_LOAD_OFFSET = 0x0800;
        /// <summary>
        /// One whole word, the six low bits 0x003F, covers all the partial-energy counters.
        /// GetCombinationPartialCounters writes either this full value or 0x0000 and never a subset
        /// of the bits, even when only one energy type is listed.
        /// </summary>
        protected const ushort PARTIAL_ENERGIES_METERS_RESET_VAL = 0x003F;
        /// <summary>
        /// The partial time counter register inverts the usual convention: 0x0000 asks for the
        /// reset and 0xFFFF is the value that asks for nothing. Because GetWriteParameters writes
        /// this register on every request, whichever word is chosen always goes out to the device.
        /// </summary>
        protected const ushort PARTIAL_TIME_COUNTER_RESET_VAL = 0x0000;
        protected const ushort PARTIAL_TIME_COUNTER_RESET_ADDRESS = 0x0210;
        /// <summary>
        /// The trip count register at 0x2C36 takes 0x0001 to request a reset and 0x0000 otherwise.
        /// GetWriteParameters writes it on every request, just like the time counter.
        /// </summary>
        protected const ushort BREAKER_TRIP_COUNT_RESET_VAL = 0x0001;
        protected const ushort BREAKER_TRIP_COUNT_RESET_ADDRESS = 0x2C36;
        /// <summary>
        /// The min/max reset register is a bit mask with one or more bits per quantity group.
        /// GetCombinationMinMaxReset ORs the group masks, so several groups can be reset in one
        /// write without disturbing one another's bits.
        /// </summary>
        protected const ushort MIN_MAX_RESET_ADDRESS = 0x4E82;
        protected const ushort MIN_MAX_4V_RESET_VAL = 0x0001;
        protected const ushort MIN_MAX_3U_RESET_VAL = 0x0002;
        protected const ushort MIN_MAX_4I_RESET_VAL = 0x0004;
        protected const ushort MIN_MAX_F_RESET_VAL = 0x0008;
        /// <summary>
        /// P and Q each use two bits under one constant (0x0030 is 0x0010 | 0x0020 and 0x00C0 is
        /// 0x0040 | 0x0080). Both bits of a pair are always set together, so a single bit of the
        /// pair cannot be requested through these builders.
        /// </summary>
        protected const ushort MIN_MAX_P_RESET_VAL = 0x0030;
        protected const ushort MIN_MAX_Q_RESET_VAL = 0x00C0;
        protected const ushort MIN_MAX_S_RESET_VAL = 0x0100;
        protected const ushort MIN_MAX_PF_RESET_VAL = 0x0200;
        protected const ushort MIN_MAX_THD4I_RESET_VAL = 0x1000;
        protected const ushort MIN_MAX_CFI_RESET_VAL = 0x8000;
        /// <summary>
        /// All sixteen bits set. No GetCombination builder returns this value; the builders set
        /// only the named group bits.
        /// </summary>
        protected const ushort MIN_MAX_ALL_RESET_VAL = 0xFFFF;
        /// <summary>
        /// The averaged min/max register uses the same low-bit layout as MIN_MAX_RESET_ADDRESS for
        /// V, U, I, F, P, Q, S and PF. It has no THD or crest factor bits, which matches
        /// GetCombinationAvgMinMaxReset combining only those eight groups.
        /// </summary>
        protected const ushort AVG_MIN_MAX_RESET_ADDRESS = 0x4E81;
        protected const ushort AVG_MIN_MAX_4V_RESET_VAL = 0x0001;
        protected const ushort AVG_MIN_MAX_3U_RESET_VAL = 0x0002;
        protected const ushort AVG_MIN_MAX_4I_RESET_VAL = 0x0004;
        protected const ushort AVG_MIN_MAX_F_RESET_VAL = 0x0008;
        protected const ushort AVG_MIN_MAX_P_RESET_VAL = 0x0030;
        protected const ushort AVG_MIN_MAX_Q_RESET_VAL = 0x00C0;
        protected const ushort AVG_MIN_MAX_S_RESET_VAL = 0x0100;
        protected const ushort AVG_MIN_MAX_PF_RESET_VAL = 0x0200;
        /// <summary>
        /// All sixteen bits set, as with MIN_MAX_ALL_RESET_VAL; the averaged builders never produce
        /// it.
        /// </summary>
        protected const ushort AVG_MIN_MAX_ALL_RESET_VAL = 0xFFFF;
        /// <summary>
        /// Six single-bit flags share this register, running from 0x0001 to 0x0020, so any set of
        /// memory resets fits in one word. For example, alarm history with system events gives
        /// 0x0001 | 0x0004 = 0x0005.
        /// </summary>
        protected const ushort MEMORY_EVENTS_RESET_ADDR = 0x0220;
        protected const ushort ALARM_HISTORY_RESET_VAL = 0x0001;
        protected const ushort EN50160_EVENTS_RESET_VAL = 0x0002;
        protected const ushort SYSTEM_EVENTS_RESET_VAL = 0x0004;
        protected const ushort LOAD_CURVE_RESET_VAL = 0x0008;
        protected const ushort AVERAGE_TRENDS_RESET_VAL = 0x0010;
        protected const ushort CONSUMPTION_CURVES_RESET_VAL = 0x0020;
        /// <summary>
        /// Network min/max bits are not contiguous: unbalance uses the two lowest bits, THD uses
        /// 0x0400 and 0x0800, and crest factor uses 0x2000 and 0x4000.
        /// GetCombinationNetworkMinMaxReset ORs these values into one word.
        /// </summary>
        protected const ushort NETWORK_MIN_MAX_RESET_ADDRESS = 0x9370;
        protected const ushort NETWORK_MIN_MAX_VUNB_RESET_VAL = 0x0001;
        protected const ushort NETWORK_MIN_MAX_UUNB_RESET_VAL = 0x0002;
        protected const ushort NETWORK_MIN_MAX_THD4V_RESET_VAL = 0x0400;
        protected const ushort NETWORK_MIN_MAX_THD3U_RESET_VAL = 0x0800;
        protected const ushort NETWORK_MIN_MAX_CFV_RESET_VAL = 0x2000;
        protected const ushort NETWORK_MIN_MAX_CFU_RESET_VAL = 0x4000;
        protected const ushort NETWORK_INSTANEOUS_MIN_MAX_RESET_ADDRESS = 0x9371;
        /// <summary>
        /// The tariff meter word mirrors the partial-energy one: a single match writes the full
        /// 0x003F, and no match writes 0x0000.
        /// </summary>
        protected const ushort PARTIAL_TARIFF_METERS_RESET_ADDR = 0x4E83;
        protected const ushort PARTIAL_TARIFF_METERS_RESET_VAL = 0x003F;

        /// <summary>
        /// These are literal dotted strings, matched with Contains against whole parameter strings
        /// rather than short type names. A parameter therefore has to carry the complete string to
        /// match, and the builders add exactly these constants so that the matchers find them.
        /// </summary>
        protected const String FACTORY_RESET_SERVICE_NAME = "Rennetix.Services.Setup.IFactoryReset";
        protected const String SYSTEM_EVENTS_SERVICE_NAME = "Rennetix.Services.Quality.ISystemEvents";
        protected const String AVERAGE_TRENDS_SERVICE_NAME = "Rennetix.Services.Quality.IAverageTrends";
        protected const String CONSUMPTION_CURVES_SERVICE_NAME = "Rennetix.Services.Quality.IConsumptionCurves";
        #endregion

        /// <summary>
        /// Sets up a Modbus value holder and an empty reset-service container, which
        /// UpdateServiceValue fills in later.
        /// </summary>
        public DirisValueResetServicesIxx() : base()
        {
            // UpdateServiceValue and the write path cast m_serviceValue directly to
            // CResetServices, so it has to stay that type. The container starts empty, and its
            // options appear only after UpdateServiceValue runs.
            m_protoValue = new ModBusValue();
            m_serviceValue = new CResetServices();

        }

        /// <summary>
        /// The published options are only partial energies and partial time counter; other reset
        /// services built here are not offered through this list.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            // Every call builds new service objects and assigns a new list, which replaces the
            // previous options instead of adding to them. Repeated updates therefore never pile up
            // duplicate entries in AvailableValues.
            IResetService partialEnergyService = RetrievesPartialEnergyResetServices();
            IResetService partialTimeCounterService = RetrievesPartialTimeCounterResetServices();

            ((CResetServices)m_serviceValue).AvailableValues = new List<IResetService>()
            {
                partialEnergyService,
                partialTimeCounterService
            };
        }

        #region Reset Servicces

        /// <summary>
        /// The factory restore service is identified by a fixed name string rather than a type, and
        /// GetFactoryResetRegisterValue matches on that same constant.
        /// </summary>
        protected static IResetService RetrievesFactoryResetServices()
        {
            // The list holds just this one string. GetFactoryResetRegisterValue turns a selected
            // copy of this service into 0xE5, and InternalWriteServiceForced skips its trailing
            // save when it finds that value aimed at SAVE_REGISTER_ADDRESS.
            IResetService service = new CResetService();
            service.ResetParameters.Add(FACTORY_RESET_SERVICE_NAME);

            return service;
        }

        /// <summary>
        /// The load curve service is made of the P, Q and S history types, and
        /// GetCombinationLoadCurve looks for these same names.
        /// </summary>
        protected virtual IResetService RetrievesLoadCurveResetServices()
        {
            IResetService service = new CResetService();
            // FullName gives the namespace-qualified name, which ends with the short Name that the
            // matchers look for, so Contains on the stored string succeeds. Calling ToString on a
            // string returns the same string.
            service.ResetParameters.Add(typeof(IPPositiveHistory).FullName.ToString());
            service.ResetParameters.Add(typeof(IPNegativeHistory).FullName.ToString());
            service.ResetParameters.Add(typeof(IQPositiveHistory).FullName.ToString());
            service.ResetParameters.Add(typeof(IQNegativeHistory).FullName.ToString());
            service.ResetParameters.Add(typeof(ISHistory).FullName.ToString());

            return service;
        }

        /// <summary>
        /// Memory events combine EN50160 events, alarm history, system events and average trends,
        /// and each of these maps to its own bit in the 0x0220 register mask.
        /// </summary>
        protected virtual IResetService RetrievesMemoryEventsResetServices()
        {
            // Both spellings, IEN50160Events and IEN50160_Events, are listed, and
            // GetCombinationEn50160Events accepts either one. When this service is the only one
            // selected, GetCombinationMemoryEvents gives 0x0002 | 0x0001 | 0x0004 | 0x0010 =
            // 0x0017.
            IResetService service = new CResetService();
            service.ResetParameters.Add(typeof(IEN50160Events).FullName.ToString());
            service.ResetParameters.Add(typeof(IEN50160_Events).FullName.ToString());
            service.ResetParameters.Add(typeof(IAlarmHistory).FullName.ToString());
            service.ResetParameters.Add(SYSTEM_EVENTS_SERVICE_NAME);
            service.ResetParameters.Add(AVERAGE_TRENDS_SERVICE_NAME);

            return service;
        }

        protected virtual IResetService RetrievesSystemEventsAlarmResetServices()
        {
            // A subset of the memory-events service; through GetCombinationMemoryEvents it yields
            // 0x0001 | 0x0004 = 0x0005. Selecting it together with the memory-events service still
            // sets each bit only once, because the masks are ORed.
            IResetService service = new CResetService();
            service.ResetParameters.Add(typeof(IAlarmHistory).FullName.ToString());
            service.ResetParameters.Add(SYSTEM_EVENTS_SERVICE_NAME);

            return service;
        }

        protected virtual IResetService RetrievesConsumptionCurvesResetServices()
        {
            // The only parameter that GetCombinationConsumptionCurves matches; a selection
            // containing it gives CONSUMPTION_CURVES_RESET_VAL 0x0020 from that builder.
            IResetService service = new CResetService();
            service.ResetParameters.Add(CONSUMPTION_CURVES_SERVICE_NAME);

            return service;
        }

        /// <summary>
        /// The instantaneous I, P, Q and S min and max types used here are the same ones the
        /// min/max reset matches, so selecting this service sets the I, P, Q and S bits.
        /// </summary>
        protected static IResetService RetrievesInstataneousIPQSMinMaxServices()
        {
            // Through GetCombinationMinMaxReset, the per-phase names here set I 0x0004, P 0x0030,
            // Q 0x00C0 and S 0x0100. Together that is 0x01F4, and the V, U, F, PF, THD and crest
            // factor bits stay clear.
            IResetService service = new CResetService();
            service.ResetParameters.Add(typeof(II1MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(II2MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(II3MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IInMaxInst).FullName.ToString());
            
            service.ResetParameters.Add(typeof(II1MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(II2MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(II3MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IInMinInst).FullName.ToString());

            service.ResetParameters.Add(typeof(IP1MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IP2MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IP3MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IPSumMaxInst).FullName.ToString());

            service.ResetParameters.Add(typeof(IP1MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IP2MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IP3MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IPSumMinInst).FullName.ToString());
            
            service.ResetParameters.Add(typeof(IQ1MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IQ2MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IQ3MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IQSumMaxInst).FullName.ToString());
            
            service.ResetParameters.Add(typeof(IQ1MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IQ2MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IQ3MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IQSumMinInst).FullName.ToString());

            service.ResetParameters.Add(typeof(IS1MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IS2MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IS3MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(ISSumMaxInst).FullName.ToString());
            
            service.ResetParameters.Add(typeof(IS1MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IS2MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IS3MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(ISSumMinInst).FullName.ToString());

            return service;
        }

        protected static IResetService RetrievesPartialEnergyResetServices()
        {
            // These are the exact names GetCombinationPartialCounters searches for, so selecting
            // this service turns the partial-energy word from 0x0000 into 0x003F. It is one of the
            // two services UpdateServiceValue offers.
            IResetService service = new CResetService();
            service.ResetParameters.Add(typeof(IEaPPartialInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IEaNPartialInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IEsPartialInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IErPPartialInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IErNPartialInst).FullName.ToString());

            return service;
        }

        protected static IResetService RetrievesPartialTimeCounterResetServices()
        {
            // When this service is selected, GetCombinationTimeCounterPartial returns 0x0000 for
            // register 0x0210 instead of its 0xFFFF default. It is the second service that
            // UpdateServiceValue offers.
            IResetService service = new CResetService();
            service.ResetParameters.Add(typeof(ITimeCounterPartial).FullName.ToString());
          
            return service;
        }

        protected static IResetService RetrievesBreakerTripCountResetServices()
        {
            // UpdateServiceValue does not place this service among the available options. If a
            // caller puts it into SelectedValues anyway, GetCombinationBreakerTripCount returns
            // 0x0001 for the trip count register.
            IResetService service = new CResetService();
            service.ResetParameters.Add(typeof(IStatusTripCount).FullName.ToString());
  
            return service;
        }

        /// <summary>
        /// Every parameter in this list has a matching GetCombinationMinMax* builder. A type added
        /// here without a builder that matches it sets no bit.
        /// </summary>
        protected static IResetService RetrievesMinMaxResetServices()
        {
            // When this whole list is selected, GetCombinationMinMaxReset sets V, U, I, F, P, Q,
            // S, PF, THD and crest factor. That gives 0x0001 | 0x0002 | 0x0004 | 0x0008 | 0x0030 |
            // 0x00C0 | 0x0100 | 0x0200 | 0x1000 | 0x8000 = 0x93FF rather than
            // MIN_MAX_ALL_RESET_VAL.
            IResetService service = new CResetService();
            service.ResetParameters.Add(typeof(IV1MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IV2MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IV3MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IVnMaxInst).FullName.ToString());

            service.ResetParameters.Add(typeof(IV1MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IV2MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IV3MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IVnMinInst).FullName.ToString());

            service.ResetParameters.Add(typeof(IU12MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IU23MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IU31MaxInst).FullName.ToString());

            service.ResetParameters.Add(typeof(IU12MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IU23MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IU31MinInst).FullName.ToString());

            service.ResetParameters.Add(typeof(II1MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(II2MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(II3MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IInMaxInst).FullName.ToString());

            service.ResetParameters.Add(typeof(II1MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(II2MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(II3MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IInMinInst).FullName.ToString());

            // Frequency has only a max and a min name, and both map to the single 0x0008 bit in
            // GetCombinationMinMaxFReset.
            service.ResetParameters.Add(typeof(IFreqMaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IFreqMinInst).FullName.ToString());

            service.ResetParameters.Add(typeof(IP1MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IP2MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IP3MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IPSumMaxInst).FullName.ToString());

            service.ResetParameters.Add(typeof(IP1MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IP2MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IP3MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IPSumMinInst).FullName.ToString());

            service.ResetParameters.Add(typeof(IQ1MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IQ2MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IQ3MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IQSumMaxInst).FullName.ToString());

            service.ResetParameters.Add(typeof(IQ1MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IQ2MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IQ3MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IQSumMinInst).FullName.ToString());

            service.ResetParameters.Add(typeof(IS1MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IS2MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IS3MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(ISSumMaxInst).FullName.ToString());

            service.ResetParameters.Add(typeof(IS1MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IS2MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IS3MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(ISSumMinInst).FullName.ToString());

            service.ResetParameters.Add(typeof(IpF1MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IpF2MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IpF3MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IpFSumMaxInst).FullName.ToString());

            service.ResetParameters.Add(typeof(IpF1MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IpF2MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IpF3MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IpFSumMinInst).FullName.ToString());

            // The THD names here and the TDD names further down reach the same builder,
            // GetCombinationMinMaxTHDReset, so listing either group alone still sets 0x1000.
            service.ResetParameters.Add(typeof(ITHDI1MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(ITHDI2MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(ITHDI3MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(ITHDInMaxInst).FullName.ToString());

            service.ResetParameters.Add(typeof(ITHDI1MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(ITHDI2MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(ITHDI3MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(ITHDInMinInst).FullName.ToString());

            service.ResetParameters.Add(typeof(ICrestFactorI1MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(ICrestFactorI2MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(ICrestFactorI3MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(ICrestFactorInMaxInst).FullName.ToString());

            service.ResetParameters.Add(typeof(ICrestFactorI1MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(ICrestFactorI2MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(ICrestFactorI3MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(ICrestFactorInMinInst).FullName.ToString());

            service.ResetParameters.Add(typeof(ITDDI1MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(ITDDI2MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(ITDDI3MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(ITDDInMaxInst).FullName.ToString());

            service.ResetParameters.Add(typeof(ITDDI1MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(ITDDI2MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(ITDDI3MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(ITDDInMinInst).FullName.ToString());

            return service;
        }

        /// <summary>
        /// This list mixes average and non-average power-factor types. Only the average names set
        /// the PF bit, and the non-average names also match the min/max power-factor builder.
        /// </summary>
        protected static IResetService RetrievesAvgMinMaxResetServices()
        {
            // Through GetCombinationAvgMinMaxReset, this list sets V, U, I, F, P, Q, S and PF:
            // 0x0001 | 0x0002 | 0x0004 | 0x0008 | 0x0030 | 0x00C0 | 0x0100 | 0x0200 = 0x03FF. The
            // average PF bit comes from IpF1AvgMaxInst and the average sum names.
            IResetService service = new CResetService();
            service.ResetParameters.Add(typeof(IV1AvgMaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IV2AvgMaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IV3AvgMaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IVnAvgMaxInst).FullName.ToString());

            service.ResetParameters.Add(typeof(IV1AvgMinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IV2AvgMinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IV3AvgMinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IVnAvgMinInst).FullName.ToString());

            service.ResetParameters.Add(typeof(IU12AvgMaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IU23AvgMaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IU31AvgMaxInst).FullName.ToString());

            service.ResetParameters.Add(typeof(IU12AvgMinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IU23AvgMinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IU31AvgMinInst).FullName.ToString());

            service.ResetParameters.Add(typeof(II1AvgMaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(II2AvgMaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(II3AvgMaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IInAvgMaxInst).FullName.ToString());

            service.ResetParameters.Add(typeof(II1AvgMinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(II2AvgMinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(II3AvgMinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IInAvgMinInst).FullName.ToString());

            service.ResetParameters.Add(typeof(IFreqAvgMaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IFreqAvgMinInst).FullName.ToString());

            service.ResetParameters.Add(typeof(IP1AvgMaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IP2AvgMaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IP3AvgMaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IPSumAvgMaxInst).FullName.ToString());

            service.ResetParameters.Add(typeof(IP1AvgMinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IP2AvgMinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IP3AvgMinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IPSumAvgMinInst).FullName.ToString());

            service.ResetParameters.Add(typeof(IQ1AvgMaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IQ2AvgMaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IQ3AvgMaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IQSumAvgMaxInst).FullName.ToString());

            service.ResetParameters.Add(typeof(IQ1AvgMinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IQ2AvgMinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IQ3AvgMinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IQSumAvgMinInst).FullName.ToString());

            service.ResetParameters.Add(typeof(IS1AvgMaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IS2AvgMaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IS3AvgMaxInst).FullName.ToString());

            service.ResetParameters.Add(typeof(IS1AvgMinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IS2AvgMinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IS3AvgMinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(ISSumAvgMinInst).FullName.ToString());

            service.ResetParameters.Add(typeof(IpF1AvgMaxInst).FullName.ToString());
            // IpF2MaxInst and IpF3MaxInst are not average types, so they match
            // GetCombinationMinMaxPFReset and not the average one.
            service.ResetParameters.Add(typeof(IpF2MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IpF3MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IpFSumAvgMaxInst).FullName.ToString());

            // Like the two lines above, these minimum power-factor types are not averages.
            service.ResetParameters.Add(typeof(IpF1MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IpF2MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IpF3MinInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IpFSumAvgMinInst).FullName.ToString());

            return service;
        }

        /// <summary>
        /// This method is public and virtual, unlike most builders here, so derived device types
        /// can change the set of network maxima.
        /// </summary>
        public virtual IResetService RetrievesNetworkMinMaxResetServices()
        {
            // When this list is selected, GetCombinationNetworkMinMaxReset sets all six network
            // bits: 0x0001 | 0x0002 | 0x0400 | 0x0800 | 0x2000 | 0x4000 = 0x6C03. Only max names
            // are listed, which is what the network matchers check.
            IResetService service = new CResetService();
            service.ResetParameters.Add(typeof(IVunbMaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IUunbMaxInst).FullName.ToString());

            service.ResetParameters.Add(typeof(INetworkTHDV1MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(INetworkTHDV2MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(INetworkTHDV3MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(INetworkTHDU12MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(INetworkTHDU23MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(INetworkTHDU31MaxInst).FullName.ToString());

            service.ResetParameters.Add(typeof(INetworkCrestFactorU12MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(INetworkCrestFactorU23MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(INetworkCrestFactorU31MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(INetworkCrestFactorV1MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(INetworkCrestFactorV2MaxInst).FullName.ToString());
            service.ResetParameters.Add(typeof(INetworkCrestFactorV3MaxInst).FullName.ToString());

            return service;
        }

        protected static IResetService RetrievesPartialTariffMeterResetServices()
        {
            // IEaPByTariff is the only name listed, and GetCombinationPartialTariffMeter maps it
            // to the whole 0x003F word.
            IResetService service = new CResetService();
            service.ResetParameters.Add(typeof(IEaPByTariff).FullName.ToString());

            return service;
        }

        #endregion

        #region Read services

        /// <summary>
        /// The protocol cast result is not used. Only a one-register zero array goes to the cache
        /// under the final service name, so a forced read never contacts the device.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, Object param)
        {
          ICmdResult cmdRes;

          // One zero word is what the cache receives for this service. Anything that reads the
          // cache after a forced read therefore sees 0, whatever reset has been requested or
          // performed.
          ushort[] val = new ushort[1];
          Rennetix.ProtocolModBus.ProtocolModBus protocol = Protocol as Rennetix.ProtocolModBus.ProtocolModBus;
          // The cache key is the device name together with Cfg.FinalServiceName, which may differ
          // from the Cfg.ServiceName carried by the result below.
          SingManager.Instance.CacheMgr.UpdateService(s_dev_name, Cfg.FinalServiceName, val);

          // The result reports success unconditionally, and it carries ServiceValue as it
          // currently stands, meaning whatever UpdateServiceValue last assigned.
          cmdRes = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
          return cmdRes;
        }
        #endregion

        #region Write Services

        /// <summary>
        /// Passes a null parameter, so no load number is given and the partial-energy address gets
        /// no load offset.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Rennetix.Protocol.Protocol protocol)
        {
            return WriteServiceForced(s_dev_name, service, value, protocol, null);
        }
        /// <summary>
        /// Both public overloads end up here. The parameter list is built before any Modbus
        /// traffic, so an empty list can stop the sequence before the unlock is sent.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, Rennetix.Services.CValue value, Rennetix.Protocol.Protocol protocol, object param)
        {
            // Virtual, so a derived device can supply a different set of registers while still
            // reusing the unlock, write and save sequence below.
            List<WriteParameter> parameters = GetWriteParameters(s_dev_name, service, value, param);

            return InternalWriteServiceForced(s_dev_name, service, value, protocol, parameters);
        }

        /// <summary>
        /// Runs the write sequence unlock, then every reset register, then save. The protocol and
        /// service are cast to their Modbus types without a null check, so a non-Modbus protocol
        /// fails at the first write.
        /// </summary>
        private ICmdResult InternalWriteServiceForced(string s_dev_name, ServiceCfg service, Rennetix.Services.CValue value, Rennetix.Protocol.Protocol protocol, List<WriteParameter> parameters)
        {
            ServiceModBusCfg serviceCfg = service as ServiceModBusCfg;
            Rennetix.ProtocolModBus.ProtocolModBus protocolCfg = protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            ICmdResult cmdRes = null;
            // An empty or null parameter list never reaches the device, not even the unlock, and
            // yields the -2 result.
            if (parameters != null && parameters.Any())
            {
                // The unlock write must come first; when it fails or returns null no reset
                // register is touched and the -2 result is returned.
                cmdRes = UnlockRegister(s_dev_name, service, value, protocol);
                if (cmdRes != null && cmdRes.Success)
                {
                    // Set to a -2 result once any register write fails. It is kept apart from
                    // cmdRes because later writes and the save keep reassigning cmdRes.
                    ICmdResult failedRes = null;

                    foreach (WriteParameter parameter in parameters)
                    {
                        // Each parameter is written in list order; a failing write replaces cmdRes
                        // with the -2 result but the loop goes on, so later registers are still
                        // written and the failure code is still returned at the end.
                        cmdRes = protocolCfg.Write(s_dev_name, serviceCfg, parameter.Address, parameter.Values);
                        if (cmdRes == null || !cmdRes.Success)
                        {
                            failedRes = new CmdResult(s_dev_name, service.ServiceName, -2);
                            cmdRes = failedRes;
                        }
                    }
                    // Factory restore is itself written to the save register, so the trailing save
                    // is skipped whenever any parameter targets SAVE_REGISTER_ADDRESS with
                    // RESTORE_FACTORY_VALUE; sending the save command afterwards would follow a
                    // restore the device is already carrying out.
                    if (!parameters.Any(p => p.Address == SAVE_REGISTER_ADDRESS && p.Values.Contains(RESTORE_FACTORY_VALUE)))
                    {
                        // The save is sent whenever cmdRes is non-null, so a failed register write
                        // that was turned into the -2 result still leads to a save of the other
                        // writes that went through.
                        if (cmdRes != null)
                        {
                            // The save result becomes cmdRes. When every earlier write succeeded,
                            // this is the result the caller receives.
                            cmdRes = SaveRegister(s_dev_name, service, value, protocol);
                        }
                    }
                    // A failure recorded during the loop outranks a successful save. The caller
                    // sees -2 whenever any reset register write failed, even though the other
                    // writes and the save went through.
                    if (failedRes != null)
                    {
                        cmdRes = failedRes;
                    }
                }
                else
                {
                    cmdRes = new CmdResult(s_dev_name, service.ServiceName, -2);
                }
            }
            else
            {
                cmdRes = new CmdResult(s_dev_name, service.ServiceName, -2);
            }

            // Possible results: the save result; the last register write result, when the save was
            // skipped for a factory restore; a -2 CmdResult from a failed write, a failed unlock
            // or an empty list; or whatever the unlock returned, which cannot happen here.
            return cmdRes;
        }

        /// <summary>
        /// Builds the register writes for one reset request. A value that is not a CResetServices
        /// gives an empty list, which the write path turns into the -2 result without contacting
        /// the device.
        /// </summary>
        protected virtual List<WriteParameter> GetWriteParameters(string s_dev_name, ServiceCfg service, CValue value, Object param)
        {
            // startAddress holds the load offset and writeAddress holds the final partial-energy
            // address. Each stays 0 when its source, the load parameter or the Modbus service
            // configuration, is missing.
            ushort startAddress = 0;
            ushort writeAddress  = 0;
            List<WriteParameter> parameters = new List<WriteParameter>();

            CResetServices serviceValue = value as CResetServices;
            if (serviceValue != null)
            {
                // Only a CLoadNumberParam carries a load number. Any other object, including the
                // null from the four-argument overload, leaves the offset at 0, which places the
                // write at the configured start address.
                CLoadNumberParam loadParam = param as CLoadNumberParam;
                if (loadParam != null)
                {
                    // Load numbers above 1 shift the partial-energy reset register by 0x0800 per
                    // load: load 1 gives offset 0, load 3 gives (3 - 1) * 0x0800 = 0x1000. Zero or
                    // negative load numbers also give offset 0.
                    startAddress = loadParam.LoadNumber > 1 ? (ushort)((loadParam.LoadNumber - 1) * PARTIAL_ENERGIES_METERS_RESET_LOAD_OFFSET) : (ushort)0;
                }

                ServiceModBusCfg serviceCfg = service as ServiceModBusCfg;
                if (serviceCfg != null)
                {
                    // The partial-energy register comes from the service configuration plus the
                    // load offset; without a Modbus service configuration the address stays 0
                    // while the other two registers keep their fixed addresses. The ushort cast
                    // wraps, so an offset pushing past 0xFFFF lands on a low address.
                    writeAddress = (ushort)(serviceCfg.StartAddress + startAddress);
                }

                // All three registers are always written, even for options that are not selected,
                // so each one carries a "do nothing" value as well as a reset value.
                parameters.Add(new WriteParameter(writeAddress, GetCombinationPartialCounters(serviceValue)));
                // The address is fixed at 0x0210. Its value is 0xFFFF unless a selected service
                // names ITimeCounterPartial, in which case it is 0x0000.
                parameters.Add(new WriteParameter(PARTIAL_TIME_COUNTER_RESET_ADDRESS, GetCombinationTimeCounterPartial(serviceValue)));
                // The address is fixed at 0x2C36. Its value is 0x0001 only when some selected
                // parameter contains IStatusTripCount's short name.
                parameters.Add(new WriteParameter(BREAKER_TRIP_COUNT_RESET_ADDRESS, GetCombinationBreakerTripCount(serviceValue)));
            }

            // The list order is the order in which the registers are written: partial energies,
            // then time counter, then trip count. The list always holds three entries for a
            // CResetServices value.
            return parameters;
        }


        /// <summary>
        /// Returns 0x003F when any selected service carries a partial-energy parameter and 0x0000
        /// otherwise. An empty SelectedValues gives 0x0000, while a null SelectedValues makes the
        /// foreach throw.
        /// </summary>
        protected static ushort GetCombinationPartialCounters(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            // Matching strings are collected only so their count can be tested; any single match
            // decides the result, so the count's value beyond zero has no effect.
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                // Matching is by substring on the short interface name, so any reset parameter
                // whose full name contains one of these names counts, and every selected service
                // is searched. Any single match sets the whole 0x003F value, not a bit per energy
                // type.
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc =>  svc.Contains(typeof(IEaPPartialInst).Name) ||
                                                                                            svc.Contains(typeof(IEaNPartialInst).Name) ||
                                                                                            svc.Contains(typeof(IEsPartialInst).Name)  ||
                                                                                            svc.Contains(typeof(IErPPartialInst).Name) ||
                                                                                            svc.Contains(typeof(IErNPartialInst).Name)));
            }
            // A match sets the whole 0x003F value; none leaves 0x0000, which resets nothing.
            if (resetServiceContainingParams.Count > 0) { regVal = PARTIAL_ENERGIES_METERS_RESET_VAL;} 

            return regVal;
        }

        /// <summary>
        /// Returns the word for register 0x0210: 0x0000 when any selected parameter contains
        /// ITimeCounterPartial's short name, otherwise 0xFFFF. An empty selection therefore yields
        /// 0xFFFF.
        /// </summary>
        protected static ushort GetCombinationTimeCounterPartial(CResetServices serviceValue)
        {
            // This register starts at 0xFFFF and a selected time counter changes it to 0x0000,
            // which is the reverse of the other registers, where 0x0000 means no reset; the
            // default must stay 0xFFFF or every write would clear the counter.
            ushort regVal = 0xFFFF;
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc => svc.Contains(typeof(ITimeCounterPartial).Name)));
            }
            if (resetServiceContainingParams.Count > 0) { regVal = PARTIAL_TIME_COUNTER_RESET_VAL; }

            return regVal;
        }

        /// <summary>
        /// Returns 0x0001 or 0x0000 for the trip count register, using the same substring search as
        /// the other single-name matchers.
        /// </summary>
        protected static ushort GetCombinationBreakerTripCount(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc => svc.Contains(typeof(IStatusTripCount).Name)));
            }
            // 0x0001 requests the trip count reset, and 0x0000 leaves it unchanged.
            if (resetServiceContainingParams.Count > 0) { regVal = BREAKER_TRIP_COUNT_RESET_VAL; }

            return regVal;
        }

        /// <summary>
        /// Returns AVG_MIN_MAX_4V_RESET_VAL 0x0001 when any of the eight averaged V max or min
        /// names appears in a selected service. A single phase is enough to set the bit that all
        /// four voltages share.
        /// </summary>
        protected static ushort GetCombinationAvgMinMaxVReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc => svc.Contains(typeof(IV1AvgMaxInst).Name) ||
                                                                                           svc.Contains(typeof(IV2AvgMaxInst).Name) ||
                                                                                           svc.Contains(typeof(IV3AvgMaxInst).Name) ||
                                                                                           svc.Contains(typeof(IVnAvgMaxInst).Name) ||
                                                                                           svc.Contains(typeof(IV1AvgMinInst).Name) ||
                                                                                           svc.Contains(typeof(IV2AvgMinInst).Name) ||
                                                                                           svc.Contains(typeof(IV3AvgMinInst).Name) ||
                                                                                           svc.Contains(typeof(IVnAvgMinInst).Name)));
            }
            if (resetServiceContainingParams.Count > 0) { regVal = AVG_MIN_MAX_4V_RESET_VAL; }

            return regVal;
        }

        /// <summary>
        /// Returns 0x0002 for any of the six averaged phase-to-phase U names (U12, U23, U31 max and
        /// min), otherwise 0x0000.
        /// </summary>
        protected static ushort GetCombinationAvgMinMaxUReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc => 
                                                                                    svc.Contains(typeof(IU12AvgMaxInst).Name) ||
                                                                                    svc.Contains(typeof(IU23AvgMaxInst).Name) ||
                                                                                    svc.Contains(typeof(IU31AvgMaxInst).Name) ||
                                                                                    svc.Contains(typeof(IU12AvgMinInst).Name) ||
                                                                                    svc.Contains(typeof(IU23AvgMinInst).Name) ||
                                                                                    svc.Contains(typeof(IU31AvgMinInst).Name)
                                                                                   ));
            }
            if (resetServiceContainingParams.Count > 0) { regVal = AVG_MIN_MAX_3U_RESET_VAL; }

            return regVal;
        }

        /// <summary>
        /// Returns 0x0004 when any averaged current max or min name for I1, I2, I3 or In is
        /// selected, otherwise 0x0000.
        /// </summary>
        protected static ushort GetCombinationAvgMinMaxIReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc => svc.Contains(typeof(II1AvgMaxInst).Name) ||
                                                                                           svc.Contains(typeof(II2AvgMaxInst).Name) ||
                                                                                           svc.Contains(typeof(II3AvgMaxInst).Name) ||
                                                                                           svc.Contains(typeof(IInAvgMaxInst).Name) ||
                                                                                           svc.Contains(typeof(II1AvgMinInst).Name) ||
                                                                                           svc.Contains(typeof(II2AvgMinInst).Name) ||
                                                                                           svc.Contains(typeof(II3AvgMinInst).Name) ||
                                                                                           svc.Contains(typeof(IInAvgMinInst).Name)));
            }
            if (resetServiceContainingParams.Count > 0) { regVal = AVG_MIN_MAX_4I_RESET_VAL; }

            return regVal;
        }

        /// <summary>
        /// Returns 0x0008 for the averaged frequency max or min name, otherwise 0x0000.
        /// </summary>
        protected static ushort GetCombinationAvgMinMaxFReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc => svc.Contains(typeof(IFreqAvgMaxInst).Name) ||
                                                                                           svc.Contains(typeof(IFreqAvgMinInst).Name)));
            }
            if (resetServiceContainingParams.Count > 0) { regVal = AVG_MIN_MAX_F_RESET_VAL; }

            return regVal;
        }

        /// <summary>
        /// Returns 0x0030, both P bits at once, for any per-phase averaged P max or min name. The
        /// sum names are not part of this check.
        /// </summary>
        protected static ushort GetCombinationAvgMinMaxPReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc => svc.Contains(typeof(IP1AvgMaxInst).Name) ||
                                                                                           svc.Contains(typeof(IP2AvgMaxInst).Name) ||
                                                                                           svc.Contains(typeof(IP3AvgMaxInst).Name) ||
                                                                                           svc.Contains(typeof(IP1AvgMinInst).Name) ||
                                                                                           svc.Contains(typeof(IP2AvgMinInst).Name) ||
                                                                                           svc.Contains(typeof(IP3AvgMinInst).Name)));
            }
            if (resetServiceContainingParams.Count > 0) { regVal = AVG_MIN_MAX_P_RESET_VAL; }

            return regVal;
        }

        /// <summary>
        /// Returns 0x00C0, both Q bits, for any per-phase averaged Q name. As with P, the sum names
        /// are not searched.
        /// </summary>
        protected static ushort GetCombinationAvgMinMaxQReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc => svc.Contains(typeof(IQ1AvgMaxInst).Name) ||
                                                                                           svc.Contains(typeof(IQ2AvgMaxInst).Name) ||
                                                                                           svc.Contains(typeof(IQ3AvgMaxInst).Name) ||
                                                                                           svc.Contains(typeof(IQ1AvgMinInst).Name) ||
                                                                                           svc.Contains(typeof(IQ2AvgMinInst).Name) ||
                                                                                           svc.Contains(typeof(IQ3AvgMinInst).Name)));
            }
            if (resetServiceContainingParams.Count > 0) { regVal = AVG_MIN_MAX_Q_RESET_VAL; }

            return regVal;
        }

        /// <summary>
        /// Returns 0x0100 for any per-phase averaged S max or min name; the sum names are not
        /// searched.
        /// </summary>
        protected static ushort GetCombinationAvgMinMaxSReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc => svc.Contains(typeof(IS1AvgMaxInst).Name) ||
                                                                                           svc.Contains(typeof(IS2AvgMaxInst).Name) ||
                                                                                           svc.Contains(typeof(IS3AvgMaxInst).Name) ||
                                                                                           svc.Contains(typeof(IS1AvgMinInst).Name) ||
                                                                                           svc.Contains(typeof(IS2AvgMinInst).Name) ||
                                                                                           svc.Contains(typeof(IS3AvgMinInst).Name)));
            }
            if (resetServiceContainingParams.Count > 0) { regVal = AVG_MIN_MAX_S_RESET_VAL; }

            return regVal;
        }

        /// <summary>
        /// Returns 0x0200 for the averaged power-factor names, the sum max and sum min included.
        /// The non-average PF names do not contain these strings, so they leave this bit clear.
        /// </summary>
        protected static ushort GetCombinationAvgMinMaxPFReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc => svc.Contains(typeof(IpF1AvgMaxInst).Name) ||
                                                                                           svc.Contains(typeof(IpF2AvgMaxInst).Name) ||
                                                                                           svc.Contains(typeof(IpF3AvgMaxInst).Name) ||
                                                                                           svc.Contains(typeof(IpFSumAvgMaxInst).Name) ||
                                                                                           svc.Contains(typeof(IpF1AvgMinInst).Name) ||
                                                                                           svc.Contains(typeof(IpF2AvgMinInst).Name) ||
                                                                                           svc.Contains(typeof(IpF3AvgMinInst).Name) ||
                                                                                           svc.Contains(typeof(IpFSumAvgMinInst).Name)));
            }
            if (resetServiceContainingParams.Count > 0) { regVal = AVG_MIN_MAX_PF_RESET_VAL; }

            return regVal;
        }


        /// <summary>
        /// Public, unlike most matchers, so code outside the class can compute the V bit on its
        /// own. Returns 0x0001 for any of the eight instantaneous V max or min names.
        /// </summary>
        public static ushort GetCombinationMinMaxVReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc => svc.Contains(typeof(IV1MaxInst).Name) ||
                                                                                           svc.Contains(typeof(IV2MaxInst).Name) ||
                                                                                           svc.Contains(typeof(IV3MaxInst).Name) ||
                                                                                           svc.Contains(typeof(IVnMaxInst).Name) ||
                                                                                           svc.Contains(typeof(IV1MinInst).Name) ||
                                                                                           svc.Contains(typeof(IV2MinInst).Name) ||
                                                                                           svc.Contains(typeof(IV3MinInst).Name) ||
                                                                                           svc.Contains(typeof(IVnMinInst).Name)));
            }
            if (resetServiceContainingParams.Count > 0) { regVal = MIN_MAX_4V_RESET_VAL; }

            return regVal;
        }

        /// <summary>
        /// Public as well; it returns 0x0002 for any of U12, U23 or U31 max or min, otherwise
        /// 0x0000.
        /// </summary>
        public static ushort GetCombinationMinMaxUReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc =>
                                                                                    svc.Contains(typeof(IU12MaxInst).Name) ||
                                                                                    svc.Contains(typeof(IU23MaxInst).Name) ||
                                                                                    svc.Contains(typeof(IU31MaxInst).Name) ||
                                                                                    svc.Contains(typeof(IU12MinInst).Name) ||
                                                                                    svc.Contains(typeof(IU23MinInst).Name) ||
                                                                                    svc.Contains(typeof(IU31MinInst).Name)
                                                                                   ));
            }
            if (resetServiceContainingParams.Count > 0) { regVal = MIN_MAX_3U_RESET_VAL; }

            return regVal;
        }

        /// <summary>
        /// Returns 0x0004 for any instantaneous current max or min name, neutral included. It is
        /// also the bit that the IPQS service sets.
        /// </summary>
        protected static ushort GetCombinationMinMaxIReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc => svc.Contains(typeof(II1MaxInst).Name) ||
                                                                                           svc.Contains(typeof(II2MaxInst).Name) ||
                                                                                           svc.Contains(typeof(II3MaxInst).Name) ||
                                                                                           svc.Contains(typeof(IInMaxInst).Name) ||
                                                                                           svc.Contains(typeof(II1MinInst).Name) ||
                                                                                           svc.Contains(typeof(II2MinInst).Name) ||
                                                                                           svc.Contains(typeof(II3MinInst).Name) ||
                                                                                           svc.Contains(typeof(IInMinInst).Name)));
            }
            if (resetServiceContainingParams.Count > 0) { regVal = MIN_MAX_4I_RESET_VAL; }

            return regVal;
        }

        /// <summary>
        /// Returns 0x0008 when IFreqMaxInst or IFreqMinInst is present, otherwise 0x0000.
        /// </summary>
        protected static ushort GetCombinationMinMaxFReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc => svc.Contains(typeof(IFreqMaxInst).Name) ||
                                                                                           svc.Contains(typeof(IFreqMinInst).Name)));
            }
            if (resetServiceContainingParams.Count > 0) { regVal = MIN_MAX_F_RESET_VAL; }

            return regVal;
        }

        /// <summary>
        /// Returns the two-bit value 0x0030 for any per-phase instantaneous P max or min name. PSum
        /// names alone do not match.
        /// </summary>
        protected static ushort GetCombinationMinMaxPReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc => svc.Contains(typeof(IP1MaxInst).Name) ||
                                                                                           svc.Contains(typeof(IP2MaxInst).Name) ||
                                                                                           svc.Contains(typeof(IP3MaxInst).Name) ||
                                                                                           svc.Contains(typeof(IP1MinInst).Name) ||
                                                                                           svc.Contains(typeof(IP2MinInst).Name) ||
                                                                                           svc.Contains(typeof(IP3MinInst).Name)));
            }
            if (resetServiceContainingParams.Count > 0) { regVal = MIN_MAX_P_RESET_VAL; }

            return regVal;
        }

        /// <summary>
        /// Returns 0x00C0 for any per-phase instantaneous Q max or min name. QSum names alone do
        /// not match.
        /// </summary>
        protected static ushort GetCombinationMinMaxQReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc => svc.Contains(typeof(IQ1MaxInst).Name) ||
                                                                                           svc.Contains(typeof(IQ2MaxInst).Name) ||
                                                                                           svc.Contains(typeof(IQ3MaxInst).Name) ||
                                                                                           svc.Contains(typeof(IQ1MinInst).Name) ||
                                                                                           svc.Contains(typeof(IQ2MinInst).Name) ||
                                                                                           svc.Contains(typeof(IQ3MinInst).Name)));
            }
            if (resetServiceContainingParams.Count > 0) { regVal = MIN_MAX_Q_RESET_VAL; }

            return regVal;
        }

        /// <summary>
        /// Returns 0x0100 for any per-phase instantaneous S max or min name. SSum names alone do
        /// not match.
        /// </summary>
        protected static ushort GetCombinationMinMaxSReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc => svc.Contains(typeof(IS1MaxInst).Name) ||
                                                                                           svc.Contains(typeof(IS2MaxInst).Name) ||
                                                                                           svc.Contains(typeof(IS3MaxInst).Name) ||
                                                                                           svc.Contains(typeof(IS1MinInst).Name) ||
                                                                                           svc.Contains(typeof(IS2MinInst).Name) ||
                                                                                           svc.Contains(typeof(IS3MinInst).Name)));
            }
            if (resetServiceContainingParams.Count > 0) { regVal = MIN_MAX_S_RESET_VAL; }

            return regVal;
        }

        /// <summary>
        /// Returns 0x0200 for any instantaneous PF name, the sum names included. These are the
        /// names that RetrievesAvgMinMaxResetServices also lists for phases 2 and 3.
        /// </summary>
        protected static ushort GetCombinationMinMaxPFReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc => svc.Contains(typeof(IpF1MaxInst).Name) ||
                                                                                           svc.Contains(typeof(IpF2MaxInst).Name) ||
                                                                                           svc.Contains(typeof(IpF3MaxInst).Name) ||
                                                                                           svc.Contains(typeof(IpFSumMaxInst).Name) ||
                                                                                           svc.Contains(typeof(IpF1MinInst).Name) ||
                                                                                           svc.Contains(typeof(IpF2MinInst).Name) ||
                                                                                           svc.Contains(typeof(IpF3MinInst).Name) ||
                                                                                           svc.Contains(typeof(IpFSumMinInst).Name)));
            }
            if (resetServiceContainingParams.Count > 0) { regVal = MIN_MAX_PF_RESET_VAL; }

            return regVal;
        }

        /// <summary>
        /// Searches sixteen names, eight THD and eight TDD across I1, I2, I3 and In, and any hit
        /// returns 0x1000.
        /// </summary>
        protected static ushort GetCombinationMinMaxTHDReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc => svc.Contains(typeof(ITHDI1MaxInst).Name) ||
                                                                                           svc.Contains(typeof(ITHDI2MaxInst).Name) ||
                                                                                           svc.Contains(typeof(ITHDI3MaxInst).Name) ||
                                                                                           svc.Contains(typeof(ITHDInMaxInst).Name) ||
                                                                                           svc.Contains(typeof(ITHDI1MinInst).Name) ||
                                                                                           svc.Contains(typeof(ITHDI2MinInst).Name) ||
                                                                                           svc.Contains(typeof(ITHDI3MinInst).Name) ||
                                                                                           svc.Contains(typeof(ITHDInMinInst).Name) ||
                                                                                           svc.Contains(typeof(ITDDI1MaxInst).Name) ||
                                                                                           svc.Contains(typeof(ITDDI2MaxInst).Name) ||
                                                                                           svc.Contains(typeof(ITDDI3MaxInst).Name) ||
                                                                                           svc.Contains(typeof(ITDDInMaxInst).Name) ||
                                                                                           svc.Contains(typeof(ITDDI1MinInst).Name) ||
                                                                                           svc.Contains(typeof(ITDDI2MinInst).Name) ||
                                                                                           svc.Contains(typeof(ITDDI3MinInst).Name) ||
                                                                                           svc.Contains(typeof(ITDDInMinInst).Name)));
            }
            // THD and TDD parameters share the single 0x1000 bit, so choosing either one resets
            // both groups on the device.
            if (resetServiceContainingParams.Count > 0) { regVal = MIN_MAX_THD4I_RESET_VAL; }

            return regVal;
        }



        /// <summary>
        /// Returns MIN_MAX_CFI_RESET_VAL 0x8000, the top bit of the word, for any current crest
        /// factor max or min name.
        /// </summary>
        protected static ushort GetCombinationMinMaxCrestFactorIReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc => svc.Contains(typeof(ICrestFactorI1MaxInst).Name) ||
                                                                                           svc.Contains(typeof(ICrestFactorI2MaxInst).Name) ||
                                                                                           svc.Contains(typeof(ICrestFactorI3MaxInst).Name) ||
                                                                                           svc.Contains(typeof(ICrestFactorInMaxInst).Name) ||
                                                                                           svc.Contains(typeof(ICrestFactorI1MinInst).Name) ||
                                                                                           svc.Contains(typeof(ICrestFactorI2MinInst).Name) ||
                                                                                           svc.Contains(typeof(ICrestFactorI3MinInst).Name) ||
                                                                                           svc.Contains(typeof(ICrestFactorInMinInst).Name)));
            }
            if (resetServiceContainingParams.Count > 0) { regVal = MIN_MAX_CFI_RESET_VAL; }

            return regVal;
        }
        
        /// <summary>
        /// Returns LOAD_CURVE_RESET_VAL 0x0008 or 0x0000. For example, selecting the
        /// RetrievesLoadCurveResetServices result gives 0x0008, and selecting it twice still gives
        /// 0x0008.
        /// </summary>
        protected static ushort GetCombinationLoadCurve(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            // FirstOrDefault yields 0 for a service without a matching parameter, and OR-ing that
            // into regVal keeps bits set by earlier services, so the load-curve bit stays set once
            // any selected service matches.
            serviceValue.SelectedValues.ForEach(item => regVal = (ushort)(regVal | item.ResetParameters.Where(serviceName => serviceName.Contains(typeof(ISHistory).Name) ||
                                                                                                            serviceName.Contains(typeof(IPPositiveHistory).Name) ||
                                                                                                            serviceName.Contains(typeof(IPNegativeHistory).Name) ||
                                                                                                            serviceName.Contains(typeof(IQPositiveHistory).Name) ||
                                                                                                            serviceName.Contains(typeof(IQNegativeHistory).Name))
                                                                                                     .Select(svc => (ushort)(regVal | LOAD_CURVE_RESET_VAL))
                                                                                                     .FirstOrDefault()));
            return regVal;
        }

        /// <summary>
        /// Returns 0x0002 when either E N 50160 spelling appears in a selected service; the
        /// memory-events service lists both, which still gives 0x0002.
        /// </summary>
        protected static ushort GetCombinationEn50160Events(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            // Same accumulation as the load curve: each selected service either adds the 0x0002
            // bit or adds nothing.
            serviceValue.SelectedValues.ForEach(item => regVal = (ushort)(regVal | item.ResetParameters.Where(serviceName => serviceName.Contains(typeof(IEN50160_Events).Name) ||
                                                                                                           serviceName.Contains(typeof(IEN50160Events).Name))
                                                                                                     .Select(svc => (ushort)(regVal | EN50160_EVENTS_RESET_VAL))
                                                                                                     .FirstOrDefault()));
            return regVal;
        }                                                                                                    

        /// <summary>
        /// Matches on IAlarmHistory's short name, so both the memory-events service and the
        /// system-events-alarm service set bit 0x0001.
        /// </summary>
        protected static ushort GetCombinationAlarmHistory(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            // The lambda reassigns the captured regVal once per selected service, in order. The
            // inner Select reads regVal as it stands at that moment, but because it only ORs in
            // bits that are already set, the outcome equals a plain OR of 0x0001 or 0.
            serviceValue.SelectedValues.ForEach(item => regVal = (ushort)(regVal | item.ResetParameters.Where(serviceName => serviceName.Contains(typeof(IAlarmHistory).Name))
                                                                                     .Select(svc => (ushort)(regVal | ALARM_HISTORY_RESET_VAL))
                                                                                     .FirstOrDefault()));
            return regVal;
        }

        /// <summary>
        /// Returns SYSTEM_EVENTS_RESET_VAL 0x0004 when a selected parameter contains the full
        /// system-events service name, otherwise 0x0000.
        /// </summary>
        protected static ushort GetCombinationSystemEvents(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            // Unlike the interface-name checks, this matches the full service-name constant, so
            // the parameter string must contain the whole name.
            serviceValue.SelectedValues.ForEach(item => regVal = (ushort)(regVal | item.ResetParameters.Where(serviceName => serviceName.Contains(SYSTEM_EVENTS_SERVICE_NAME))
                                                                                     .Select(svc => (ushort)(regVal | SYSTEM_EVENTS_RESET_VAL))
                                                                                     .FirstOrDefault()));
            return regVal;
        }

        /// <summary>
        /// Returns 0x0020 when the full consumption-curves service name is present. Only
        /// RetrievesConsumptionCurvesResetServices adds that string.
        /// </summary>
        protected static ushort GetCombinationConsumptionCurves(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            serviceValue.SelectedValues.ForEach(item => regVal = (ushort)(regVal | item.ResetParameters.Where(serviceName => serviceName.Contains(CONSUMPTION_CURVES_SERVICE_NAME))
                                                                                     .Select(svc => (ushort)(regVal | CONSUMPTION_CURVES_RESET_VAL))
                                                                                     .FirstOrDefault()));
            return regVal;
        }

        /// <summary>
        /// Returns AVERAGE_TRENDS_RESET_VAL 0x0010 when the full average-trends service name is
        /// present. Among the builders, only the memory-events service adds it.
        /// </summary>
        protected static ushort GetCombinationAverageTrends(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            serviceValue.SelectedValues.ForEach(item => regVal = (ushort)(regVal | item.ResetParameters.Where(serviceName => serviceName.Contains(AVERAGE_TRENDS_SERVICE_NAME))
                                                                                     .Select(svc => (ushort)(regVal | AVERAGE_TRENDS_RESET_VAL))
                                                                                     .FirstOrDefault()));
            return regVal;
        }

        /// <summary>
        /// Public, and it checks only IVunbMaxInst's short name, returning 0x0001 on a match and
        /// 0x0000 otherwise.
        /// </summary>
        public static ushort GetCombinatioNetworkVunbMaxMinReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc => svc.Contains(typeof(IVunbMaxInst).Name)));
            }
            // Only the max parameter is checked because the network reset service lists only max
            // values.
            if (resetServiceContainingParams.Count > 0) { regVal = NETWORK_MIN_MAX_VUNB_RESET_VAL; }

            return regVal;
        }
        /// <summary>
        /// Returns NETWORK_MIN_MAX_UUNB_RESET_VAL 0x0002 when IUunbMaxInst's short name is present,
        /// otherwise 0x0000.
        /// </summary>
        public static ushort GetCombinationNetworkUunbMaxMinReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc => svc.Contains(typeof(IUunbMaxInst).Name)));
            }
            if (resetServiceContainingParams.Count > 0) { regVal = NETWORK_MIN_MAX_UUNB_RESET_VAL; }

            return regVal;
        }

        /// <summary>
        /// Returns 0x0400 for any network THD max name on phases V1, V2 or V3.
        /// </summary>
        public static ushort GetCombinationNetworkTHDVMaxMinReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc => svc.Contains(typeof(INetworkTHDV1MaxInst).Name) ||
                                                                                           svc.Contains(typeof(INetworkTHDV2MaxInst).Name) ||
                                                                                           svc.Contains(typeof(INetworkTHDV3MaxInst).Name)));
            }
            if (resetServiceContainingParams.Count > 0) { regVal = NETWORK_MIN_MAX_THD4V_RESET_VAL; }

            return regVal;
        }

        /// <summary>
        /// Returns 0x0800 for any network THD max name on U12, U23 or U31.
        /// </summary>
        protected static ushort GetCombinationNetworkTHDUMaxMinReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc => svc.Contains(typeof(INetworkTHDU12MaxInst).Name) ||
                                                                                           svc.Contains(typeof(INetworkTHDU23MaxInst).Name) || 
                                                                                           svc.Contains(typeof(INetworkTHDU31MaxInst).Name)));
            }
            if (resetServiceContainingParams.Count > 0) { regVal = NETWORK_MIN_MAX_THD3U_RESET_VAL; }

            return regVal;
        }

        /// <summary>
        /// Returns NETWORK_MIN_MAX_CFU_RESET_VAL 0x4000 for the U12, U23 or U31 network crest
        /// factor max names.
        /// </summary>
        protected static ushort GetCombinationNetworkCrestFactorUMaxMinReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc => 
                                                                                    svc.Contains(typeof(INetworkCrestFactorU12MaxInst).Name) ||
                                                                                    svc.Contains(typeof(INetworkCrestFactorU23MaxInst).Name) ||
                                                                                    svc.Contains(typeof(INetworkCrestFactorU31MaxInst).Name)));
            }
            if (resetServiceContainingParams.Count > 0) { regVal = NETWORK_MIN_MAX_CFU_RESET_VAL; }

            return regVal;
        }

        /// <summary>
        /// Returns NETWORK_MIN_MAX_CFV_RESET_VAL 0x2000 for the V1, V2 or V3 network crest factor
        /// max names.
        /// </summary>
        protected static ushort GetCombinationNetworkCrestFactorVMaxMinReset(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc => 
                                                                                    svc.Contains(typeof(INetworkCrestFactorV1MaxInst).Name) ||
                                                                                    svc.Contains(typeof(INetworkCrestFactorV2MaxInst).Name) ||
                                                                                    svc.Contains(typeof(INetworkCrestFactorV3MaxInst).Name)));
            }
            if (resetServiceContainingParams.Count > 0) { regVal = NETWORK_MIN_MAX_CFV_RESET_VAL; }

            return regVal;
        }

        /// <summary>
        /// Public entry point for the word behind MIN_MAX_RESET_ADDRESS. It calls ten matchers,
        /// each of which walks the whole selection, and an empty selection gives 0x0000.
        /// </summary>
        public static ushort GetCombinationMinMaxReset(CResetServices serviceValue)
        {
            // Each part sets its own bit group, so the OR is their union; for example V, F and P
            // together give 0x0001 | 0x0008 | 0x0030 = 0x0039. The combined value always fits in a
            // ushort, so the conversion cannot overflow.
            return Convert.ToUInt16(GetCombinationMinMaxVReset(serviceValue) |
                         GetCombinationMinMaxUReset(serviceValue) |
                         GetCombinationMinMaxIReset(serviceValue) |
                         GetCombinationMinMaxFReset(serviceValue) |
                         GetCombinationMinMaxPReset(serviceValue) |
                         GetCombinationMinMaxQReset(serviceValue) |
                         GetCombinationMinMaxSReset(serviceValue) |
                         GetCombinationMinMaxPFReset(serviceValue) |
                         GetCombinationMinMaxTHDReset(serviceValue) |
                         GetCombinationMinMaxCrestFactorIReset(serviceValue));
        }

        /// <summary>
        /// Eight averaged matchers are ORed together; a selection holding only the averaged list
        /// gives 0x03FF, as traced at RetrievesAvgMinMaxResetServices.
        /// </summary>
        protected static ushort GetCombinationAvgMinMaxReset(CResetServices serviceValue)
        { 
            // Averaged variant of the min/max mask, with the same bit layout; THD and crest factor
            // have no averaged bit here.
            return Convert.ToUInt16(GetCombinationAvgMinMaxVReset(serviceValue) |
                         GetCombinationAvgMinMaxUReset(serviceValue) |
                         GetCombinationAvgMinMaxIReset(serviceValue) |
                         GetCombinationAvgMinMaxFReset(serviceValue) |
                         GetCombinationAvgMinMaxPReset(serviceValue) |
                         GetCombinationAvgMinMaxQReset(serviceValue) |
                         GetCombinationAvgMinMaxSReset(serviceValue) |
                         GetCombinationAvgMinMaxPFReset(serviceValue));
        }

        /// <summary>
        /// Virtual, so a derived device can add or remove network groups. The base version combines
        /// six matchers and tops out at 0x6C03.
        /// </summary>
        public virtual ushort GetCombinationNetworkMinMaxReset(CResetServices serviceValue)
        {
            // For example Vunb plus THD on V give 0x0001 | 0x0400 = 0x0401.
            return Convert.ToUInt16(GetCombinatioNetworkVunbMaxMinReset(serviceValue) |
                         GetCombinationNetworkUunbMaxMinReset(serviceValue) |
                         GetCombinationNetworkTHDVMaxMinReset(serviceValue) |
                         GetCombinationNetworkTHDUMaxMinReset(serviceValue) |
                         GetCombinationNetworkCrestFactorUMaxMinReset(serviceValue) |
                         GetCombinationNetworkCrestFactorVMaxMinReset(serviceValue));
        }
        /// <summary>
        /// Virtual, for the same reason as the network mask. When every memory service is selected
        /// together, the result is 0x0008 | 0x0002 | 0x0001 | 0x0004 | 0x0010 = 0x001F.
        /// </summary>
        protected virtual ushort GetCombinationMemoryEvents(CResetServices serviceValue)
        {
            // Consumption curves are not part of this mask, even though a separate builder exists
            // for them.
            return Convert.ToUInt16(GetCombinationLoadCurve(serviceValue) |
                            GetCombinationEn50160Events(serviceValue) |
                            GetCombinationAlarmHistory(serviceValue) |
                            GetCombinationSystemEvents(serviceValue) |
                            GetCombinationAverageTrends(serviceValue));

        }

        /// <summary>
        /// One IEaPByTariff match sets the full 0x003F tariff mask.
        /// </summary>
        protected static ushort GetCombinationPartialTariffMeter(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            List<String> resetServiceContainingParams = new List<String>();
            foreach (IResetService service in serviceValue.SelectedValues)
            {
                resetServiceContainingParams.AddRange(service.ResetParameters.Where(svc => svc.Contains(typeof(IEaPByTariff).Name)));
            }
            if (resetServiceContainingParams.Count > 0) { regVal = PARTIAL_TARIFF_METERS_RESET_VAL; }

            return regVal;
        }

        #endregion

        #region Common

        /// <summary>
        /// Returns the raw Write result, null included. InternalWriteServiceForced treats a null
        /// result the same as a failed unlock.
        /// </summary>
        protected ICmdResult UnlockRegister(string s_dev_name, ServiceCfg service, Rennetix.Services.CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult cmdRes = null;
            Rennetix.ProtocolModBus.ProtocolModBus protocolCfg = protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceCfg = service as ServiceModBusCfg;

            // The key goes to UNLOCK_REGISTER_ADDRESS as two registers, with the key followed by a
            // zero word. Without this unlock the reset writes that follow are not accepted.
            cmdRes = protocolCfg.Write(s_dev_name, serviceCfg, UNLOCK_REGISTER_ADDRESS, new ushort[2]{UNLOCK_REGISTER_VAL,0x00});

            return cmdRes;
        }

        /// <summary>
        /// Writes one word to the save register and returns the raw result.
        /// InternalWriteServiceForced calls it after the reset writes unless a factory restore was
        /// among them.
        /// </summary>
        protected ICmdResult SaveRegister(string s_dev_name, ServiceCfg service, Rennetix.Services.CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult cmdRes = null;
            Rennetix.ProtocolModBus.ProtocolModBus protocolCfg = protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceCfg = service as ServiceModBusCfg;

            // Sends the save command so the device stores the changed settings after the reset
            // writes.
            cmdRes = protocolCfg.Write(s_dev_name, serviceCfg, SAVE_REGISTER_ADDRESS, new ushort[1] { SAVE_VALUE });

            return cmdRes;
        }

        /// <summary>
        /// Writes RESET_VALUE 0xB2 to the save register and returns the raw Write result. This
        /// method sends no unlock of its own before the write.
        /// </summary>
        private ICmdResult ResetDevice(string s_dev_name, ServiceCfg service, Rennetix.Services.CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult cmdRes = null;
            Rennetix.ProtocolModBus.ProtocolModBus protocolCfg = protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg serviceCfg = service as ServiceModBusCfg;

            // Uses the same register as save and factory restore, distinguished only by the value
            // written.
            cmdRes = protocolCfg.Write(s_dev_name, serviceCfg, SAVE_REGISTER_ADDRESS, new ushort[1] { RESET_VALUE });

            return cmdRes;
        }
		
 
        /// <summary>
        /// Returns 0xE5 when any selected service carries FACTORY_RESET_SERVICE_NAME, otherwise
        /// 0x0000; for example, selecting the RetrievesFactoryResetServices result gives 0xE5.
        /// </summary>
        protected static ushort GetFactoryResetRegisterValue(CResetServices serviceValue)
        {
            ushort regVal = 0x0000;
            // OR-ing is only used to carry the flag across services, so the result is either 0 or
            // 0xE5. It is the value written to the save register that the write path checks before
            // skipping the final save.
            serviceValue.SelectedValues.ForEach(item => regVal = (ushort)(regVal | item.ResetParameters.Where(serviceName => serviceName.Contains(FACTORY_RESET_SERVICE_NAME))
                                                                                     .Select(svc => (ushort)(regVal | RESTORE_FACTORY_VALUE))
                                                                                     .FirstOrDefault()));
            return regVal;
        }
        #endregion

    }
}
