/*
 * Reads and writes a meter's current and power averaging periods over Modbus, turning each
 * register word into an IntegrationPeriod and back. The constructor installs the section value
 * object that ReadServiceForced fills from a block read at m_Address and m_Length. A successful
 * read returns that object; a null read gives code -4. WriteServiceForced takes a value of the
 * same section type, converts both periods with the reverse mapping and writes two words starting
 * at m_Address. The two private switches mirror each other, so a period added to one must be added
 * to the other for a value to survive a read and write round trip.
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
    /// DirisValueMeasurementConfigurationA20v2
    /// </summary>
    public class DirisValueMeasurementConfigurationA20v2 : DirisValueDirisMeterA20v2Configuration
    {
        /// <summary>
        /// DirisValueMeasurementConfigurationA20v2
        /// </summary>
        public DirisValueMeasurementConfigurationA20v2(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            // ReadServiceForced casts m_serviceValue back to CSectionContentMeasurementA20v2, so
            // this assignment and that cast must name the same type.
            m_serviceValue = new CSectionContentMeasurementA20v2();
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
            // Reading uses the instance's own Protocol, while WriteServiceForced uses the protocol
            // passed in by the caller.
            var proto = Protocol as ProtocolModBus.ProtocolModBus;
            var servicefinalvalue = m_serviceValue as CSectionContentMeasurementA20v2;

            // Slots 0 and 1 are both indexed below, so m_Length is expected to cover at least two
            // registers.
            vals = proto.ReadOperation(this.m_Address, this.m_Length);

            // On a null read the section value keeps whatever the previous successful read stored.
            if (vals != null)
            {
                // Slot 0 is the current averaging period and slot 1 the power averaging period,
                // both in seconds.
                servicefinalvalue.AvgMaxI = GetSuitableIntegrationPeriodForValue(vals[0]);
                servicefinalvalue.AvgMaxPQS = GetSuitableIntegrationPeriodForValue(vals[1]);

                // The result is built only after both fields are set, so it carries the values
                // just read.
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
            CSectionContentMeasurementA20v2 cvalue = value as CSectionContentMeasurementA20v2;

            if (cvalue != null)
            {
                // Example: AvgMaxI of Period10s and AvgMaxPQS of Period1m give {10, 60}, written
                // to m_Address and the register after it.
                regvals = new ushort[2];
                regvals[0] = GetSuitableValueforEnum(cvalue.AvgMaxI);
                // Writes both periods as one block, in the order they are read.
                regvals[1] = GetSuitableValueforEnum(cvalue.AvgMaxPQS);
                result = proto.Write(s_dev_name, modBuscfg, this.m_Address, regvals);
            }
            else
            {
                // Returns -2 when the value is not a CSectionContentMeasurementA20v2.
                result = new CmdResult(s_dev_name, modBuscfg.ServiceName, -2);
            }

            return result;
        }

        /// <summary>
        /// Any unlisted register value returns default(IntegrationPeriod).
        /// </summary>
        private IntegrationPeriod GetSuitableIntegrationPeriodForValue(ushort regval)
        {
            IntegrationPeriod intprd = default(IntegrationPeriod);
            // Example: a register word of 60 gives Period1m, while 0 or 300 has no case and falls
            // to the default.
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
        /// An unlisted enum value writes 0, which the read mapping does not list.
        /// </summary>
        private ushort GetSuitableValueforEnum(IntegrationPeriod intprd)
        {
            ushort value = 0;
            switch (intprd)
            {
                // Offline accumulation is coded as 2 rather than as a number of seconds and must
                // match case 2 of the read mapping.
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
                // One minute is stored as 60 seconds, the same unit as the other periods.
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
