/*
 * Lists a single reset option for this device variant, holding the full type names of the
 * IEaPPartialInst and IEaNPartialInst partial meters, and replaces the available list on each
 * refresh.
 */
using Rennetix.Protocol;
using Rennetix.Services;
using Rennetix.Services.Energy;
using System.Collections.Generic;

namespace Rennetix.DirisDevice
{
    public class DirisValueResetServicesE1x2x : DirisValueResetServicesExCommon
    {
        #region GENERIC READ/WRITE METHODS
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ((CResetServices)m_serviceValue).AvailableValues = new List<IResetService>();

            // Putting both names in one service offers them as a single choice rather than two.
            IResetService service = new CResetService();

            service.ResetParameters.Add(typeof(IEaPPartialInst).FullName.ToString());
            service.ResetParameters.Add(typeof(IEaNPartialInst).FullName.ToString());
            ((CResetServices)m_serviceValue).AvailableValues.Add(service);
        }

        #endregion

    }
}
