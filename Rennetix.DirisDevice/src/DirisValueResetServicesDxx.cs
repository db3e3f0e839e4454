/*
 * Describes the Dxx reset service. UpdateServiceValue offers a single factory reset entry, and
 * GetWriteParameters appends its register value to the base write list.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Collections.Generic;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Reset service for the Dxx model, which offers only factory settings.
    /// </summary>
    public class DirisValueResetServicesDxx : DirisValueResetServicesIxx
    {
        #region CONSTRUCTOR
        public DirisValueResetServicesDxx()
        {
            // Starts with an empty CResetServices. UpdateServiceValue casts m_serviceValue to this
            // type, so it must stay a CResetServices.
            m_protoValue = new ModBusValue();
            m_serviceValue = new CResetServices();
        }
        #endregion

        #region GENERIC READ/WRITE METHODS
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // A new one-entry list is assigned on each call, replacing any earlier list.
            IResetService factoryReset  = RetrievesFactoryResetServices();
            ((CResetServices)m_serviceValue).AvailableValues = new List<IResetService> {  factoryReset};
        }
        protected override List<WriteParameter> GetWriteParameters(string s_dev_name, ServiceCfg service, CValue value, object param)
        {
            List<WriteParameter> writeParameters = base.GetWriteParameters(s_dev_name, service, value, param);
            CResetServices serviceValue = value as CResetServices;
            if (serviceValue != null)
            {
                // Added after the base parameters, so the factory reset register is written last.
                writeParameters.Add(new WriteParameter(SAVE_REGISTER_ADDRESS, GetFactoryResetRegisterValue(serviceValue)));
            }
            // When value is not a CResetServices, the base parameters are returned with nothing
            // appended.
            return writeParameters;
        }

        #endregion
    }
}
