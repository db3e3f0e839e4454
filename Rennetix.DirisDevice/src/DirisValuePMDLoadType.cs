/*
 * Turns a one-register code into the load type held by the service value. Both constructors set up
 * a one-word protocol value and an empty CLoadType. UpdateServiceValue then narrows the register
 * to a 16-bit code, maps it through GetLoadType and stores the result on the CLoadType it fetches
 * for the cache parameter.
 */
using System;
using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Device;
using Rennetix.Services;
using Rennetix.Protocol;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Load type decoded from a single register.
    /// </summary>
    public class DirisValuePMDLoadType : DirisValuePMDMetrology
    {
        public DirisValuePMDLoadType() 
        {
            // UpdateServiceValue casts m_protoValue to OneWordModBusValue with "as", so a
            // different protocol value type here would make that cast yield null.
            m_protoValue = new OneWordModBusValue();
            this.SetServiceValue(new CLoadType(),null);
        }

        public DirisValuePMDLoadType(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new OneWordModBusValue();
            this.SetServiceValue(new CLoadType(),null);
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
            // The register is narrowed to UInt16 before mapping, so the switch compares 16-bit
            // codes; for example, a register holding 3 gives SOLAR.
            UInt16 loadTypeVal = (UInt16)(m_protoValue as OneWordModBusValue).SingleValue;
            LoadType loadType = GetLoadType(loadTypeVal);
            
            // Only the LoadType property is set on the CLoadType returned for cacheParam.
            CLoadType cLoadType = GetOrCreateServiceValue(cacheParam, typeof(CLoadType)) as CLoadType;
            cLoadType.LoadType = loadType;
        }

        /// <summary>
        /// Maps codes 0 to 10 one by one. Any value outside that range falls back to FORWARD, the
        /// same as code 0, so an unknown code cannot be told apart from a real forward setting.
        /// </summary>
        private LoadType GetLoadType(UInt16 loadTypeVal)
        {
            // This default is the fallback: when no case matches, the switch leaves it unchanged,
            // so code 11 returns FORWARD.
            LoadType loadType = LoadType.FORWARD;

            switch (loadTypeVal)
            {
                case (UInt16)0:
                    loadType = LoadType.FORWARD;
                    break;

                case (UInt16)1:
                    loadType = LoadType.REVERSE;
                    break;

                case (UInt16)2:
                    loadType = LoadType.COGENERATION;
                    break;

                case (UInt16)3:
                    loadType = LoadType.SOLAR;
                    break;

                case (UInt16)4:
                    loadType = LoadType.WIND_POWER;
                    break;

                case (UInt16)5:
                    loadType = LoadType.OTHER_GENERATION;
                    break;

                case (UInt16)6:
                    loadType = LoadType.COMMODITY_IMPORT;
                    break;

                case (UInt16)7:
                    loadType = LoadType.OTHER_IMPORT;
                    break;

                case (UInt16)8:
                    loadType = LoadType.PURCHASED_POWER;
                    break;

                case (UInt16)9:
                    loadType = LoadType.EFFICIENT_POWER;
                    break;

                case (UInt16)10:
                    loadType = LoadType.CARBON_NEUTRAL;
                    break;
            }

            return loadType;
        }
    }
}
