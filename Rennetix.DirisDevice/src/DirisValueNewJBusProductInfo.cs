/*
 * Builds product information from six Modbus registers: four characters of name, a range code and
 * a type number, which are then handed to UpdateProductInfo.
 */
using System;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.Services;


namespace Rennetix.DirisDevice
{
    public class DirisValueNewJBusProductInfo : DirisValueProductInfo
    {
        #region Constructor

        public DirisValueNewJBusProductInfo()
        {
            m_protoValue = new Rennetix.ProtocolModBus.ModBusValue();
            m_serviceValue = new CProductInfo();
        }

        #endregion Constructor

        #region IDeviceValue Members
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            var register = (m_protoValue as Rennetix.ProtocolModBus.ModBusValue).ValueAsRegisters;
            string productName = string.Empty;
            string productRange = string.Empty;
            int productType = 0;

            if (m_protoValue is Rennetix.ProtocolModBus.ModBusValue)
            {
                if ((m_protoValue as Rennetix.ProtocolModBus.ModBusValue).ValueAsRegisters != null)
                {
                    // Each of registers 0 to 3 becomes one UTF-16 character through
                    // Convert.ToChar, so a register of 0x0041 gives "A".
                    productName = Convert.ToChar(register[0]).ToString() + Convert.ToChar(register[1]).ToString()
                        + Convert.ToChar(register[2]).ToString() + Convert.ToChar(register[3]).ToString();

                    // Register 4 is cast to ProductRange and named; a code with no matching enum
                    // member gives its digits as text.
                    productRange = ((ProductRange)register[4]).ToString();
                    // Register 5 is taken as the product type number.
                    productType = Convert.ToInt32(register[5]);
                    UpdateProductInfo(productName, productRange, productType);
                }
            }

            
        }

        #endregion IDeviceValue Members
    }
}
