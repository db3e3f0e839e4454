/*
 * Produces a K-factor from one register, dividing the raw value by 100. It also decides, for each
 * wiring load type read from the device, which K-factor current services exist.
 */
using System;
using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using Rennetix.Services.Metrology;

namespace Rennetix.DirisDevice
{
    public class DirisValuePMDKFactor : DirisValuePMDMetrology
    {
        #region Constructors

        public DirisValuePMDKFactor()
            : base()
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CKFactor(), null);
        }

        public DirisValuePMDKFactor(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new OneWordModBusValue();
            SetServiceValue(new CKFactor(), null);
        }
        #endregion

        #region DirisValueMonitoringAData Implementation DeviceValue

        /// <summary>
        /// For example, a raw value of 250 gives a KFactor of 2.5.
        /// </summary>
        protected override void UpdateServiceValue(Object cacheParam = null)
        {
            (GetOrCreateServiceValue(cacheParam, typeof(CKFactor)) as CKFactor).KFactor = (m_protoValue as OneWordModBusValue).SingleValue/100.0;
        }

        /// <summary>
        /// 1P2W offers no K-factor service. 1P3W and 1P3W_IN offer only I1. 3P3W_NB offers I1, I2
        /// and In. 3P3W_B, 3P4W_NB and 3P4W_B offer I1, I2 and I3. 2P3W, 3P2W and 3P3W_NB_2CT
        /// accept any service. A code outside these cases gives false.
        /// </summary>
        protected override bool GetServiceAvailablity(ushort loadType, Type serviceType)
        {
            bool available = false;
            switch ((LoadType)loadType)
            {
                case LoadType.LOAD_1P2W:
                    available = false;
                    break;
                case LoadType.LOAD_1P3W:
                    if(serviceType == typeof(IKFactorI1Inst))
                    {
                        available = true;
                    }
                    break;
                case LoadType.LOAD_1P3W_IN:
                    if (serviceType == typeof(IKFactorI1Inst))
                    {
                        available = true;
                    }
                    break;
                case LoadType.LOAD_3P3W_NB:
                    if (serviceType == typeof(IKFactorInInst))
                    {
                        available = true;
                    }
                    else if (serviceType == typeof(IKFactorI1Inst) || serviceType == typeof(IKFactorI2Inst))
                    {
                        available = true;
                    }
                    break;
                case LoadType.LOAD_3P3W_B:
                    if (serviceType == typeof(IKFactorI3Inst))
                    {
                        available = true;
                    }
                    else if (serviceType == typeof(IKFactorI1Inst) || serviceType == typeof(IKFactorI2Inst))
                    {
                        available = true;
                    }
                    break;
                case LoadType.LOAD_3P4W_NB:
                    if (serviceType == typeof(IKFactorI3Inst))
                    {
                        available = true;
                    }
                    else if (serviceType == typeof(IKFactorI1Inst) || serviceType == typeof(IKFactorI2Inst))
                    {
                        available = true;
                    }
                    break;

                case LoadType.LOAD_3P4W_B:
                    if (serviceType == typeof(IKFactorI3Inst))
                    {
                        available = true;
                    }
                    else if (serviceType == typeof(IKFactorI1Inst) || serviceType == typeof(IKFactorI2Inst))
                    {
                        available = true;
                    }
                    break;

                case LoadType.LOAD_2P3W:
                    available = true;
                    break;

                case LoadType.LOAD_3P2W:
                    available = true;
                    break;
                case LoadType.LOAD_3P3W_NB_2CT:
                    available = true;
                    break;
            }

            return available;
        }
        #endregion
    }
}
