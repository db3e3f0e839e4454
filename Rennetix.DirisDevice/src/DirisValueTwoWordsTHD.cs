/*
 * Decodes a two-word Modbus value into a CTHD percentage and, through GetServiceAvailablity,
 * restricts which IHarmonics service types are offered for each numeric network type from 0 to 5.
 */
using System;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Services.Metrology;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueTwoWordsTHD : DirisValueMetrology
    {
        public DirisValueTwoWordsTHD(XElement xml_node_param)
            : base(xml_node_param) { 
            m_serviceValue = new CTHD();
            m_protoValue = new TwoWordsModBusValue();
        }

        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            // If m_protoValue holds another type the refresh is skipped and Percent keeps its last
            // value; a raw 1550 gives 15.5 percent.
            if (m_protoValue is TwoWordsModBusValue)
            {
                (m_serviceValue as CTHD).Percent = (m_protoValue as TwoWordsModBusValue).DoubleValue / 100;   
            }
        }
        /// <summary>
        /// Type 0 allows IHarmonicsTHDI1Inst and IHarmonicsTHDV1Inst; 1 allows IHarmonicsTHDI1Inst
        /// and IHarmonicsTHDU12Inst; 2 and 3 allow I1 to I3 with U12, U23 and U31; 4 and 5 allow
        /// any serviceType; every other value returns false.
        /// </summary>
        protected override bool GetServiceAvailablity(ushort networkType, Type serviceType)
        {
            bool bResult = false;
            switch (networkType)
            {
                case 0:
                    if ((serviceType == typeof(IHarmonicsTHDI1Inst))
                    || (serviceType == typeof(IHarmonicsTHDV1Inst)))
                    {
                        bResult = true;
                    }
                    break;
                case 1:
                    if ((serviceType == typeof(IHarmonicsTHDI1Inst))
                    || (serviceType == typeof(IHarmonicsTHDU12Inst)))
                    {
                        bResult = true;
                    }
                    break;
                // Cases 2 and 3 hold identical lists as separate copies, so both must be edited
                // together.
                case 2:
                    if ((serviceType == typeof(IHarmonicsTHDI1Inst))
                    || (serviceType == typeof(IHarmonicsTHDI2Inst))
                    || (serviceType == typeof(IHarmonicsTHDI3Inst))
                    || (serviceType == typeof(IHarmonicsTHDU12Inst))
                    || (serviceType == typeof(IHarmonicsTHDU23Inst))
                    || (serviceType == typeof(IHarmonicsTHDU31Inst)))
                    {
                        bResult = true;
                    }
                    break;
                case 3:
                    if ((serviceType == typeof(IHarmonicsTHDI1Inst))
                    || (serviceType == typeof(IHarmonicsTHDI2Inst))
                    || (serviceType == typeof(IHarmonicsTHDI3Inst))
                    || (serviceType == typeof(IHarmonicsTHDU12Inst))
                    || (serviceType == typeof(IHarmonicsTHDU23Inst))
                    || (serviceType == typeof(IHarmonicsTHDU31Inst)))
                    {
                        bResult = true;
                    }
                    break;
                case 4:
                    bResult = true;
                    break;
                case 5:
                    bResult = true;
                    break;
            }
            return bResult;
        }
    }
}
