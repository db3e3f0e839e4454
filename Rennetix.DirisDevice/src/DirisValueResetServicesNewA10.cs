/*
 * Builds this device model's reset choices as eight groups of full type names and, on a set,
 * reduces the selection to a single ModBus register. GetCombinationRegisterValue and the write
 * path come from DirisValueResetServicesA40v3, and only the first word of its combination is kept.
 * The ITimeCounter alias ties that name to the Metrology namespace among the several service
 * namespaces imported.
 */
using System.Collections.Generic;
using Rennetix.Driver;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.ProtocolModBus;

using Rennetix.Services.Metrology;          // Partial counters(Time resset & partial time counters)
using ITimeCounter = Rennetix.Services.Metrology.ITimeCounter;
using Rennetix.Services.Energy;             // Partial energy counter
using Rennetix.Services.Statistic;          // Partial min/max


namespace Rennetix.DirisDevice
{
    /// <summary>
    /// DIRIS device reset service type for Argus
    /// </summary>
    public class DirisValueResetServicesNewA10 : DirisValueResetServicesA40v3
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public DirisValueResetServicesNewA10()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CResetServices();
        }
        #endregion

        #region Abstract method
        /// <summary>
        /// Assigns a new list on each call, so groups are never duplicated. The order is current
        /// average maxima, power average maxima, then one group each for EaP, ErP, Es, EaN, ErN and
        /// the time counter; DirisValueResetServicesNewA20 puts Es before ErP.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // resetServiceValues is the same object that the later lines reach again through
            // ServiceValue.
            CResetServices resetServiceValues = ServiceValue as CResetServices;

            // clear
            resetServiceValues.AvailableValues = new List<IResetService>();

            IResetService nvr1 = new CResetService();
            nvr1.ResetParameters.Add(typeof(II1AvgMaxInst).FullName.ToString());
            nvr1.ResetParameters.Add(typeof(II2AvgMaxInst).FullName.ToString());
            nvr1.ResetParameters.Add(typeof(II3AvgMaxInst).FullName.ToString());
            nvr1.ResetParameters.Add(typeof(IInAvgMaxInst).FullName.ToString());
            (ServiceValue as CResetServices).AvailableValues.Add(nvr1);

            IResetService nvr2 = new CResetService();
            nvr2.ResetParameters.Add(typeof(IPAvgMaxPositivInst).FullName.ToString());
            nvr2.ResetParameters.Add(typeof(IQAvgMaxPositiv).FullName.ToString());
            nvr2.ResetParameters.Add(typeof(ISSumAvgMaxInst).FullName.ToString());
            (ServiceValue as CResetServices).AvailableValues.Add(nvr2);

            IResetService nvr3 = new CResetService();
            nvr3.ResetParameters.Add(typeof(IEaPInst).FullName.ToString());
            (ServiceValue as CResetServices).AvailableValues.Add(nvr3);

            IResetService nvr4 = new CResetService();
            nvr4.ResetParameters.Add(typeof(IErPInst).FullName.ToString());
            (ServiceValue as CResetServices).AvailableValues.Add(nvr4);

            IResetService nvr5 = new CResetService();
            nvr5.ResetParameters.Add(typeof(IEsInst).FullName.ToString());
            (ServiceValue as CResetServices).AvailableValues.Add(nvr5);

            IResetService nvr6 = new CResetService();
            nvr6.ResetParameters.Add(typeof(IEaNInst).FullName.ToString());
            (ServiceValue as CResetServices).AvailableValues.Add(nvr6);

            IResetService nvr7 = new CResetService();
            nvr7.ResetParameters.Add(typeof(IErNInst).FullName.ToString());
            (ServiceValue as CResetServices).AvailableValues.Add(nvr7);

            IResetService nvr8 = new CResetService();
            nvr8.ResetParameters.Add(typeof(ITimeCounter).FullName.ToString());
            (ServiceValue as CResetServices).AvailableValues.Add(nvr8);
        }

        /// <summary>
        /// A value that is not a CResetServices is ignored entirely: neither the register nor the
        /// base value changes.
        /// </summary>
        public override void SetServiceValue(CValue newValue, object param = null)
        {
            CResetServices resetServiceValues = newValue as CResetServices;
            if (resetServiceValues != null)
            {
                //Only for A10, in Reset Command: partial meters, only max instant
                (m_protoValue as ModBusValue).ValueAsRegisters = new ushort[1];
                (m_protoValue as ModBusValue).ValueAsRegisters[0] = GetCombinationRegisterValue(resetServiceValues)[0];

                // By this point the protocol value holds one register, word 0 of the inherited
                // combination, and any later words are dropped; the base call then stores the
                // service value.
                base.SetServiceValue(resetServiceValues, param);
            }
        }
        #endregion

    }
}
