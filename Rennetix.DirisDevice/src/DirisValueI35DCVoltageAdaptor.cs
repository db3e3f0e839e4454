/*
 * Turns the single Modbus word for the I35 DC voltage adaptor into a VoltageAdaptorDC value.
 * UpdateServiceValue takes the word held in the OneWordModBusValue and stores the mapped value in
 * the CVoltageAdaptor service object set up by the constructor.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueI35DCVoltageAdaptor : DeviceValue
    {
        #region Settings     

        public DirisValueI35DCVoltageAdaptor() : base()
        {

            m_protoValue = new OneWordModBusValue();
            m_serviceValue = new CVoltageAdaptor();
        }
        #endregion

        #region Override DeviceValue
        /// <summary>
        /// Update dictionary with protocol data
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
           
            // The cast assumes m_protoValue is still the OneWordModBusValue created in the
            // constructor.
            ushort voltageAdaptorVal = (ushort)((OneWordModBusValue)m_protoValue).SingleValue;

            VoltageAdaptorDC voltageAdaptor = GetVoltageAdaptor(voltageAdaptorVal);


            (m_serviceValue as CVoltageAdaptor).VoltageAdaptor = voltageAdaptor;

        }



        #endregion

        #region Private    
        /// <summary>
        /// Maps 0 to VDC_75, 1 to VDC_600 and 2 to VDC_800; any other word, such as 3, falls back
        /// to the VDC_75 default set before the switch.
        /// </summary>
        private VoltageAdaptorDC GetVoltageAdaptor(ushort voltageAdaptorVal)
        {

            VoltageAdaptorDC voltageAdaptor=VoltageAdaptorDC.VDC_75;

            switch (voltageAdaptorVal)
            {

                case 0:
                    {
                        voltageAdaptor = VoltageAdaptorDC.VDC_75;
                        break;
                    }
                case 1:
                    {
                        voltageAdaptor = VoltageAdaptorDC.VDC_600;
                        break;
                    }
                case 2:
                    {
                        voltageAdaptor = VoltageAdaptorDC.VDC_800;
                        break;
                    }

            }
            return voltageAdaptor;
        }

        #endregion
    }



}
