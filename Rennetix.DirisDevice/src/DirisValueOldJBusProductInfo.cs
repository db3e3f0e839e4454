/*
 * Builds product information from one register that holds the product type, using a fixed name and
 * a default range.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.Services;


namespace Rennetix.DirisDevice
{
    public class DirisValueOldJBusProductInfo : DirisValueProductInfo
    {
        #region Constructor

        public DirisValueOldJBusProductInfo()
        {
            m_protoValue = new Rennetix.ProtocolModBus.OneWordModBusValue();
            m_serviceValue = new CProductInfo();
        }

        #endregion Constructor

        #region IDeviceValue Members
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            string productName = "RENNETIX";
            string productRange = "Diris";
            int productType = 0;

            if (m_protoValue is Rennetix.ProtocolModBus.OneWordModBusValue)
            {
                productType = (m_protoValue as Rennetix.ProtocolModBus.OneWordModBusValue).IntValue;
                // Type 48 switches the range to the second fixed text; every other type keeps the
                // default.
                if (productType == 48)
                    productRange = "Countis";
                // Called only when the protocol value is a OneWordModBusValue.
                UpdateProductInfo(productName, productRange, productType);
            }
        }

        #endregion IDeviceValue Members
    }
}
