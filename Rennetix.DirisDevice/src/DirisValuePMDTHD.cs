/*
 * Converts a one-word Modbus value into a THD percentage and decides which THD services each load
 * type offers. Both constructors set a one-word protocol value and register a new CTHD.
 * UpdateServiceValue divides the word's SingleValue by 100 and stores it in the CTHD returned by
 * GetOrCreateServiceValue; for example, a raw 1234 gives 12.34. GetServiceAvailablity answers, per
 * load type from 0 to 9, whether a given harmonic THD interface applies.
 */
using Rennetix.Services;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using System.Xml.Linq;
using System;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDTHD : DirisValuePMDMetrology
    {
        /// <summary>
        /// Constructor 
        /// </summary>
        public DirisValuePMDTHD()
            : base()
        {
            m_protoValue = new OneWordModBusValue();
            this.SetServiceValue(new CTHD(), null);
        }

        /// <summary>
        /// Constructor with parameter
        /// </summary>
        /// <param name="xml_node_param">parameters and configuration</param>
        public DirisValuePMDTHD(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new OneWordModBusValue();
            this.SetServiceValue(new CTHD(), null);
        }

        /// <summary>
        /// The divisor is the double 100.0, so the fractional part is kept in Percent.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            (GetOrCreateServiceValue(cacheParam, typeof(CTHD)) as CTHD).Percent = (m_protoValue as OneWordModBusValue).SingleValue / 100.0;
        }

        /// <summary>
        /// Gets the availability of the service
        /// </summary>
        /// <param name="loadType">Load type</param>
        /// <param name="serviceType">Service Type</param>
        /// <returns></returns>
        protected override bool GetServiceAvailablity(ushort loadType, Type serviceType)
        {
            // A load type outside 0 to 9 matches no case and keeps this false.
            bool isAvailable = false;
            switch (loadType)
            {
                // Load type 0 offers no THD service.
                case 0:
                    isAvailable = false;
                    break;
                case 1:
                    // Load type 1 offers THD for I1 and V1 only.
                    if (serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDI1Inst) ||
                        serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDV1Inst))
                    {
                        isAvailable = true;
                    }
                    break;
                case 2:
                    // Load type 2 offers THD for I1 and U12 only; V1 is not in this list.
                    if (serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDI1Inst) ||
                        serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDU12Inst))
                    {
                        isAvailable = true;
                    }
                    break;
                case 3:
                    // Load type 3 offers THD for I1, I2, IN, V1, V2 and U12.
                    if (serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDI1Inst) ||
                        serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDI2Inst) ||
                        serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDINInst) ||
                        serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDV1Inst) ||
                        serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDV2Inst) ||
                        serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDU12Inst))
                    {
                        isAvailable = true;
                    }
                    break;
                case 4:
                    // Load type 4 offers THD for I1, I2, I3, U12, U23 and U31; IN and the V
                    // services are not included.
                    if (serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDI1Inst) ||
                        serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDI2Inst) ||
                        serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDI3Inst) ||
                        serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDU12Inst) ||
                        serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDU23Inst) ||
                        serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDU31Inst))
                    {
                        isAvailable = true;
                    }
                    break;
                case 5:
                    // Load type 5 uses load type 4's list plus IN.
                    if (serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDI1Inst) ||
                        serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDI2Inst) ||
                        serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDI3Inst) ||
                        serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDINInst) ||
                        serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDU12Inst) ||
                        serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDU23Inst) ||
                        serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDU31Inst))
                    {
                        isAvailable = true;
                    }
                    break;
                case 6:
                    // Same list as load type 5.
                    if (serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDI1Inst) ||
                        serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDI2Inst) ||
                        serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDI3Inst) ||
                        serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDINInst) ||
                        serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDU12Inst) ||
                        serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDU23Inst) ||
                        serviceType == typeof(Rennetix.Services.Metrology.IHarmonicsTHDU31Inst))
                    {
                        isAvailable = true;
                    }
                    break;
                // Load types 7, 8 and 9 return true without checking serviceType, so they accept
                // any type passed in.
                case 7:
                    isAvailable = true;
                    break;
                case 8:
                    isAvailable = true;
                    break;
                case 9:
                    isAvailable = true;
                    break;
            }
            return isAvailable;
        }
    }
}
