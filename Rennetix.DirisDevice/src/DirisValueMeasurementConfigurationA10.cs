/*
 * Reads and writes the two averaging periods of a Diris A10 measurement section over Modbus. The
 * constructor sets the shared m_serviceValue to a CSectionContentMeasurementA10. ReadServiceForced
 * fills that object from the registers at m_Address, and WriteServiceForced expects the same type
 * as input. Two private switch methods translate between raw register numbers and
 * IntegrationPeriod values in both directions, so a listed value round-trips unchanged: 60 becomes
 * Period1m and is written back as 60.
 */
using log4net;
using log4net.Config;
using Ixvetia.Framework.Extension;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// DirisValueMeasurementConfigurationA10
    /// </summary>
    public class DirisValueMeasurementConfigurationA10 : DirisValueDirisMeterA10Configuration
    {
        /// <summary>
        /// DirisValueMeasurementConfigurationA10
        /// </summary>
        public DirisValueMeasurementConfigurationA10(XElement xml_node_param)
            : base(xml_node_param)
        {
            // ReadServiceForced casts m_serviceValue to this content type, so it has to be
            // assigned here before any read.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentMeasurementA10();
        }

        /// <summary>
        /// Update service value from cache
        /// </summary>
        /// <param name="cacheParam">cache param</param>
        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }

        #region Reading
        /// <summary>
        /// ReadServiceForced
        /// </summary>
        /// <param name="s_dev_name">device name</param>
        /// <param name="param">param</param>
        /// <returns>cmd result</returns>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result;

            ushort[] vals;
            var proto = Protocol as ProtocolModBus.ProtocolModBus;
            var servicefinalvalue = m_serviceValue as CSectionContentMeasurementA10;

            // The code below indexes vals[0] and vals[1], so the configured m_Length must cover at
            // least two registers.
            vals = proto.ReadOperation(this.m_Address, this.m_Length);

            if (vals != null)
            {
                // Register 0 feeds AvgMaxI and register 1 feeds AvgMaxPQS. An unlisted raw value
                // such as 7 quietly becomes default(IntegrationPeriod) instead of failing the
                // read.
                servicefinalvalue.AvgMaxI = GetSuitableIntegrationPeriodForValue(vals[0]);
                servicefinalvalue.AvgMaxPQS = GetSuitableIntegrationPeriodForValue(vals[1]);

                // The success result carries ServiceValue, which is the object just updated from
                // the registers.
                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
                result = new CmdResult(s_dev_name, Cfg.ServiceName, -4, string.Format("Unable to read the data"));

            return result;
        }
        #endregion



        /// <summary>
        /// WriteService
        /// </summary>
        /// <param name="s_dev_name">device name</param>
        /// <param name="service">service config</param>
        /// <param name="value">service value</param>
        /// <param name="protocol">protocol</param>
        /// <returns>cmd result</returns>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;
            ushort[] regvals;
            var proto = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg modBuscfg = service as ServiceModBusCfg;
            CSectionContentMeasurementA10 cvalue = value as CSectionContentMeasurementA10;

            // A value of any other type is rejected with code -2, and nothing is written.
            if (cvalue != null)
            {
                regvals = new ushort[2];
                regvals[0] = GetSuitableValueforEnum(cvalue.AvgMaxI);
                regvals[1] = GetSuitableValueforEnum(cvalue.AvgMaxPQS);
                // Both registers go out in one write starting at m_Address, in the same order the
                // read consumes them.
                result = proto.Write(s_dev_name, modBuscfg, this.m_Address, regvals);
            }
            else
            {
                result = new CmdResult(s_dev_name, modBuscfg.ServiceName, -2);
            }

            return result;
        }

        /// <summary>
        /// Maps a raw register value to an IntegrationPeriod. Only 2, 5, 8, 10, 15, 20, 30 and 60
        /// are recognised, and any other value yields default(IntegrationPeriod).
        /// </summary>
        private IntegrationPeriod GetSuitableIntegrationPeriodForValue(ushort regval)
        {
            IntegrationPeriod intprd = default(IntegrationPeriod);
            switch (regval)
            {
                case 2:
                    intprd = IntegrationPeriod.Periodofflineaccummulation;
                    break;
                case 5:
                    intprd = IntegrationPeriod.Period5s;
                    break;
                case 8:
                    intprd = IntegrationPeriod.Period8s;
                    break;
                case 10:
                    intprd = IntegrationPeriod.Period10s;
                    break;
                case 15:
                    intprd = IntegrationPeriod.Period15s;
                    break;
                case 20:
                    intprd = IntegrationPeriod.Period20s;
                    break;
                case 30:
                    intprd = IntegrationPeriod.Period30s;
                    break;
                case 60:
                    intprd = IntegrationPeriod.Period1m;
                    break;
                default:
                    break;
            }

            return intprd;
        }

        /// <summary>
        /// Inverse of GetSuitableIntegrationPeriodForValue: Period15s gives 15. Any enum value
        /// outside the eight listed cases is written as 0.
        /// </summary>
        private ushort GetSuitableValueforEnum(IntegrationPeriod intprd)
        {
            ushort value = 0;
            switch (intprd)
            {
                case IntegrationPeriod.Periodofflineaccummulation:
                    value = 2;
                    break;
                case IntegrationPeriod.Period5s:
                    value = 5;
                    break;
                case IntegrationPeriod.Period8s:
                    value = 8;
                    break;
                case IntegrationPeriod.Period10s:
                    value = 10;
                    break;
                case IntegrationPeriod.Period15s:
                    value = 15;
                    break;
                case IntegrationPeriod.Period20s:
                    value = 20;
                    break;
                case IntegrationPeriod.Period30s:
                    value = 30;
                    break;
                case IntegrationPeriod.Period1m:
                    value = 60;
                    break;
                default:
                    break;
            }

            return value;
        }
    }
}
