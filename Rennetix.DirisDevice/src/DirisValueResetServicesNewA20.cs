/*
 * Builds this device model's reset choices as eight groups of full type names. On a set, it keeps
 * only the first word of the combination computed by the inherited DirisValueResetServicesA40v3
 * code, as a one-register ModBus value. It matches DirisValueResetServicesNewA10 except for group
 * order: here the Es counter group comes before ErP. The ITimeCounter alias resolves that name to
 * the Metrology namespace, apart from the other imported service namespaces.
 */
using System.Collections.Generic;
using Rennetix.Driver;
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.ProtocolModBus;

// Services
using Rennetix.Services.Energy;             // Partial energy counter
using Rennetix.Services.Statistic;          // Partial min/max
using Rennetix.Services.Metrology;          // Partial counters(Time resset & partial time counters)
using ITimeCounter = Rennetix.Services.Metrology.ITimeCounter;
using Rennetix.Services.Generic;            // N/A
using Rennetix.Services.Diagnostic;         // Event record reset / statistic record reset


namespace Rennetix.DirisDevice
{
    /// <summary>
    /// DIRIS device reset service type for Argus with Cos
    /// </summary>
    public class DirisValueResetServicesNewA20 : DirisValueResetServicesA40v3
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public DirisValueResetServicesNewA20()
        {
            m_protoValue = new ModBusValue();
            m_serviceValue = new CResetServices();
        }
        #endregion

        #region Abstract method

        /// <summary>
        /// Assigns a fresh list each time, so repeated calls do not stack groups. The resulting
        /// order is current average maxima, power average maxima, EaP, Es, ErP, EaN, ErN, then the
        /// time counter.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            CResetServices resetServiceValues = ServiceValue as CResetServices;

            // clear
            resetServiceValues.AvailableValues = new List<IResetService>();

            // The four current average-maximum types share one group, so they can only be selected
            // and reset together.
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

            // From here on, each energy counter gets its own group, so it can be selected and
            // reset alone.
            IResetService nvr3 = new CResetService();
            nvr3.ResetParameters.Add(typeof(IEaPInst).FullName.ToString());

            (ServiceValue as CResetServices).AvailableValues.Add(nvr3);

            IResetService nvr4 = new CResetService();
            nvr4.ResetParameters.Add(typeof(IEsInst).FullName.ToString());

            (ServiceValue as CResetServices).AvailableValues.Add(nvr4);

            IResetService nvr5 = new CResetService();
            nvr5.ResetParameters.Add(typeof(IErPInst).FullName.ToString());

            (ServiceValue as CResetServices).AvailableValues.Add(nvr5);

            IResetService nvr6 = new CResetService();
            nvr6.ResetParameters.Add(typeof(IEaNInst).FullName.ToString());

            (ServiceValue as CResetServices).AvailableValues.Add(nvr6);

            IResetService nvr7 = new CResetService();
            nvr7.ResetParameters.Add(typeof(IErNInst).FullName.ToString());

            (ServiceValue as CResetServices).AvailableValues.Add(nvr7);

            IResetService nvr8 = new CResetService();
            // The type here comes from the ITimeCounter alias, not from any of the other imported
            // namespaces.
            nvr8.ResetParameters.Add(typeof(ITimeCounter).FullName.ToString());

            (ServiceValue as CResetServices).AvailableValues.Add(nvr8);
        }

        #endregion

        #region Bitwise operation register calculation

        /// <summary>
        /// Write a Bitwise operation register value for ResetServices
        /// </summary>
        /// <param name="newValue"></param>
        /// <param name="param"></param>
        public override void SetServiceValue(CValue newValue, object param = null)
        {
            // Values that are not CResetServices are dropped without calling the base, so the
            // stored value and register stay as they were.
            CResetServices resetServiceValues = newValue as CResetServices;
            if (resetServiceValues != null)
            {
                //Only for A20, in Reset Command: partial meters, only max instant
                (m_protoValue as ModBusValue).ValueAsRegisters = new ushort[1];
                (m_protoValue as ModBusValue).ValueAsRegisters[0] = GetCombinationRegisterValue(resetServiceValues)[0];

                // The base call runs after the register is set to a one-element array holding word
                // 0 of the combination; any words beyond the first are not kept.
                base.SetServiceValue(resetServiceValues, param);
            }
        }

        #endregion

    }
}
