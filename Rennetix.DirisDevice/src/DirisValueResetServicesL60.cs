/*
 * Offers two reset groups for an insulation monitor, minimum/maximum and average, each a list of
 * service names, and turns the selection into register writes. UpdateServiceValue builds the
 * groups from the name constants. GetWriteParameters asks the two combination helpers, which look
 * for those same constants inside the selected names, for a 0 or 1 per register. It then adds a
 * factory reset write whose value comes from the inherited GetFactoryResetRegisterValue.
 */
using System;
using System.Collections.Generic;
using Rennetix.Driver;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.ProtocolModBus;
using System.Linq;

namespace Rennetix.DirisDevice
{

    /// <summary>
    /// DIRIS device reset service type for Iso M10/30 (register 15616)
    /// </summary>
    public class DirisValueResetServicesL60 : DirisValueResetServicesIxx
    {
        #region Constants

        /// <summary>
        /// 0x3D00 is 15616 in decimal; the average reset register sits at the next address.
        /// </summary>
        protected const UInt16 INSULATION_MIN_MAX_RESET_ADDRESS = 0x3D00;
        protected const UInt16 INSULATION_AVG_RESET_ADDRESS = 0x3D01;
        /// <summary>
        /// Both reset registers take only this value or 0, and a register left at 0 is still
        /// written.
        /// </summary>
        protected const UInt16 INSULATION_MIN_MAX_AND_AVG_RESET_VAL = 0x0001;

        /// <summary>
        /// These names act both as reset parameters and as substrings matched with Contains, so any
        /// longer name that contains one of them also matches.
        /// </summary>
        protected const String ISOM_RFMIN_SERVICE = "IRfMin";
        protected const String ISOM_RFMAX_SERVICE = "IRfMax";
        protected const String ISOM_CFMIN_SERVICE = "ICfMin";
        protected const String ISOM_CFMAX_SERVICE = "ICfMax";
        protected const String ISOM_RFAVG_SERVICE = "IAvgMeasRf";
        protected const String ISOM_CFAVG_SERVICE = "IAvgMeasCf";

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public DirisValueResetServicesL60()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CResetServices();
        }
        #endregion

        #region Abstract method

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // The average group is placed first in AvailableValues and the min/max group second.
            IResetService isomAvgResetSvc = RetrievesIsomAvgMinMaxResetServices();
            IResetService isomMinMaxResetSvc = RetrievesIsomMinMaxResetServices();

            (ServiceValue as CResetServices).AvailableValues = new List<IResetService>() { isomAvgResetSvc, isomMinMaxResetSvc };

        }

        /// <summary>
        /// When value is a CResetServices, all three writes are added on every call, even for
        /// registers whose computed value is 0; any other value gives an empty list.
        /// </summary>
        protected override List<WriteParameter> GetWriteParameters(string s_dev_name, ServiceCfg service, CValue value, object param)
        {
            List<WriteParameter> writeParams = new List<WriteParameter>();

            CResetServices resetServiceValues = value as CResetServices;
            if (resetServiceValues != null)
            {
                //we proceed with first write since only one selectable value is allowe at once for L60
                // Isom min max reset
                writeParams.Add(new WriteParameter(INSULATION_MIN_MAX_RESET_ADDRESS, GetCombinationIsomMinMaxReset(resetServiceValues)));

                // Isom avg min max reset
                writeParams.Add(new WriteParameter(INSULATION_AVG_RESET_ADDRESS, GetCombinationIsomAvgMinMaxReset(resetServiceValues)));

                //Factory reset
                writeParams.Add(new WriteParameter(0xE200, GetFactoryResetRegisterValue(resetServiceValues)));
            }

            return writeParams;
        }

        #endregion

        #region Services grouping #1

        /// <summary>
        /// Get a service based on all isom avg min max service class (IAvgMeasCf, IAvgMeasRf)
        /// </summary>
        /// <returns></returns>
        protected virtual IResetService RetrievesIsomAvgMinMaxResetServices()
        {
            IResetService IsomAvgResetsService = new CResetService();

            IsomAvgResetsService.ResetParameters.Add(ISOM_CFAVG_SERVICE);
            IsomAvgResetsService.ResetParameters.Add(ISOM_RFAVG_SERVICE);

            return IsomAvgResetsService;
        }

        /// <summary>
        /// Get a service based on all isom min max service class (IRfMin, IRfMax, ICfMin, ICfMax)
        /// </summary>
        /// <returns></returns>
        protected virtual IResetService RetrievesIsomMinMaxResetServices()
        {
            IResetService IsomMinMaxResetsService = new CResetService();

            IsomMinMaxResetsService.ResetParameters.Add(ISOM_RFMIN_SERVICE);
            IsomMinMaxResetsService.ResetParameters.Add(ISOM_RFMAX_SERVICE);
            IsomMinMaxResetsService.ResetParameters.Add(ISOM_CFMIN_SERVICE);
            IsomMinMaxResetsService.ResetParameters.Add(ISOM_CFMAX_SERVICE);

            return IsomMinMaxResetsService;
        }
        #endregion

        #region Bitwise operation register calculation

        /// <summary>
        /// Each selected item overwrites regVal: it becomes 1 if any of that item's names matches a
        /// min/max constant, else 0 from FirstOrDefault on an empty sequence. So the last selected
        /// item decides; selecting the min/max group and then the average group gives 0. With one
        /// selection at a time it is that group's value, and no selection gives 0.
        /// </summary>
        protected static UInt16 GetCombinationIsomMinMaxReset(CResetServices serviceValue)
        {
            UInt16 regVal = 0;
            serviceValue.SelectedValues.ForEach(item =>
            {
                regVal =
                  item.ResetParameters
                    .Where(serviceName => serviceName.Contains(ISOM_RFMIN_SERVICE) || serviceName.Contains(ISOM_RFMAX_SERVICE) ||
                                                        serviceName.Contains(ISOM_CFMIN_SERVICE) || serviceName.Contains(ISOM_CFMAX_SERVICE)).
                    Select(svc => (UInt16)(regVal | INSULATION_MIN_MAX_AND_AVG_RESET_VAL)).
                    FirstOrDefault();
            });

            return regVal;
        }

        /// <summary>
        /// Follows the same overwrite rule as the min/max helper, but for the two average names:
        /// the average group alone gives 1 and the min/max group alone gives 0.
        /// </summary>
        protected static UInt16 GetCombinationIsomAvgMinMaxReset(CResetServices serviceValue)
        {
            UInt16 regVal = 0;
            serviceValue.SelectedValues.ForEach(item =>
            {
                regVal =
                  item.ResetParameters
                    .Where(serviceName => serviceName.Contains(ISOM_CFAVG_SERVICE) || serviceName.Contains(ISOM_RFAVG_SERVICE)).
                    Select(svc => (UInt16)(regVal | INSULATION_MIN_MAX_AND_AVG_RESET_VAL)).
                    FirstOrDefault();
            });

            return regVal;
        }
        #endregion

    }
}
