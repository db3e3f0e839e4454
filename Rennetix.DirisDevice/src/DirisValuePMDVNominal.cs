using Rennetix.Device;
using Rennetix.Protocol;
using Ixvetia.Framework.Extension;
using Rennetix.Services;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Class for saving the Nominal Value
    /// </summary>
    public class DirisValuePMDVNominal:DeviceValue
    {
        #region INTERNAL CONTRUCTOR
        /// <summary>
        /// Constructor for Construction the object.
        /// </summary>
        public DirisValuePMDVNominal():base()
        {
           // The nominal value occupies two registers read as one double.
           this.m_protoValue = new TwoWordsModBusValue();
           this.m_serviceValue = new CU();
        }
        #endregion
        
        /// <summary>
        /// This method will update the serivce value from protocol value.
        /// </summary>
        /// <param name="cacheParam">Cache Params</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            ((CU)ServiceValue).MilliVolts = ((TwoWordsModBusValue)ProtoValue).DoubleValue * 1000;
        }
    }
}
