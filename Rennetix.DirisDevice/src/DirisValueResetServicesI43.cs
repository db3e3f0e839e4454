/*
 * Lists the reset choices for this device model and converts a selected reset set into Modbus
 * register writes. UpdateServiceValue rebuilds five available entries, one of them an
 * instantaneous min/max reset. GetWriteParameters adds to the base list a min/max write at an
 * address offset by the load number, then two writes at fixed addresses.
 */
namespace Rennetix.DirisDevice
{
    using System.Collections.Generic;
    using Rennetix.Protocol;
    using Rennetix.ProtocolModBus;
    using Rennetix.Services;

    /// <summary>
    /// Reset services value class
    /// </summary>
    public class DirisValueResetServicesI43 : DirisValueResetServicesIxx
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DirisValueResetServicesI43()
            :
            base()
        {
            // The cast in UpdateServiceValue depends on this field staying a CResetServices; any
            // other type makes the assignment throw.
            m_protoValue = new ModBusValue();
            m_serviceValue = new CResetServices();
        }

        /// <summary>
        /// update service value
        /// </summary>
        /// <param name="cacheParam">The cache parameter.</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            IResetService systemAlarm = RetrievesSystemEventsAlarmResetServices();
            IResetService partialEnergy = RetrievesPartialEnergyResetServices();
            IResetService partialTimeCounter = RetrievesPartialTimeCounterResetServices();
            // The list below reorders these: partial energy and instantaneous min/max come first,
            // and system alarm and factory come last.
            IResetService instataneousIPQSMinMax = RetrievesInstataneousIPQSMinMaxServices();

            IResetService factory = RetrievesFactoryResetServices();

            (m_serviceValue as CResetServices).AvailableValues = new List<IResetService>
            {
                partialEnergy,
                instataneousIPQSMinMax,
                partialTimeCounter,
                systemAlarm,
                factory
            };
        }

        /// <summary>
        /// write element
        /// </summary>
        /// <param name="s_dev_name">Name of the dev.</param>
        /// <param name="service">The service.</param>
        /// <param name="value">The value.</param>
        /// <param name="param">The parameter.</param>
        /// <returns>Write Parameter</returns>
        protected override List<WriteParameter> GetWriteParameters(string s_dev_name, ServiceCfg service, CValue value, object param)
        {
            // This starts at 0 and stays there unless both value and param carry the expected
            // types.
            ushort loadNum = 0;
            List<WriteParameter> listValue = base.GetWriteParameters(s_dev_name, service, value, param);

            CResetServices svcreFiTem = value as CResetServices;
            if (svcreFiTem != null)
            {
                // A missing or differently typed param leaves the offset at 0.
                CLoadNumberParam loadNumberParam = param as CLoadNumberParam;

                if (loadNumberParam != null)
                {
                    // Loads above the first step by 2048 each. For example, LoadNumber 2 yields
                    // 2048, moving the write from 0x4E82 to 0x5682; a LoadNumber of 1 or less
                    // yields 0.
                    loadNum = (param as CLoadNumberParam).LoadNumber > 1 ? (ushort)(((param as CLoadNumberParam).LoadNumber - 1) * 2048) : (ushort)0x00;
                }
                // The min/max write goes right after the base entries, ahead of the two
                // fixed-address writes.
                listValue.Add(new WriteParameter((ushort)(0x4E82 + loadNum), GetCombinationMinMaxReset(svcreFiTem)));
                listValue.Add(new WriteParameter(0x220, GetCombinationMemoryEvents(svcreFiTem)));
                listValue.Add(new WriteParameter(0xE200, GetFactoryResetRegisterValue(svcreFiTem)));
            }
            return listValue;
        }
    }
}
