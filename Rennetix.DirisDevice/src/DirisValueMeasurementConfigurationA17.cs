/*
 * Reads and writes two integration periods as a two-word Modbus block at the configured address,
 * with word 0 mapped to AvgMaxI and word 1 to AvgMaxPQS. On read, each word is converted to an
 * IntegrationPeriod member by a switch; on write, the inverse switch turns it back into a number.
 * The content object therefore holds enum values, never raw register numbers.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueMeasurementConfigurationA17 : DirisValueDirisMeterA17Configuration
    {
        #region Constructor

        public DirisValueMeasurementConfigurationA17(XElement xml_node_param)
            : base(xml_node_param)
        {
            // The content object created here is what ReadServiceForced fills and returns as the
            // service value.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentMeasurementA17();
        }
        #endregion

        #region Device Value Overriden

        /// <summary>
        /// Left empty; values are set only by ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult readResult;
            ProtocolModBus.ProtocolModBus proto = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentMeasurementA17 cfg = m_serviceValue as CSectionContentMeasurementA17;

            // Only words 0 and 1 are used, so m_Length must be at least 2 for the indexing below.
            var res = proto.ReadOperation(m_Address, m_Length);
            if (res != null)
            {
                cfg.AvgMaxI = GetSuitableIntegrationPeriodForValue(res[0]);
                cfg.AvgMaxPQS = GetSuitableIntegrationPeriodForValue(res[1]);
                readResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // On a null read, the content object keeps whatever values it held before.
                readResult = new CmdResult(s_dev_name, Cfg.ServiceName, (int)DriverEnumError.DATA_RECEIVED_CORRUPTED, string.Format("Unable to read the data"));
            }
            return readResult;
        }

        /// <summary>
        /// Encodes both periods and writes them in one two-word call at m_Address. A value of any
        /// other type gets BAD_PARAMS without touching the bus.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Rennetix.Protocol.Protocol protocol)
        {
            ICmdResult writeResult = null;
            ProtocolModBus.ProtocolModBus proto = protocol as ProtocolModBus.ProtocolModBus;
            ProtocolModBus.ServiceModBusCfg srv = service as ProtocolModBus.ServiceModBusCfg;
            CSectionContentMeasurementA17 c_value = value as CSectionContentMeasurementA17;
            if (c_value != null)
            {
                ushort[] o_val = new ushort[2];
                o_val[0] = GetSuitableValueforEnum(c_value.AvgMaxI);
                o_val[1] = GetSuitableValueforEnum(c_value.AvgMaxPQS);
                writeResult = proto.Write(s_dev_name, srv, m_Address, o_val);
            }
            else
                writeResult = new CmdResult(s_dev_name, service.ServiceName, (int)DriverEnumError.BAD_PARAMS);
            return writeResult;
        }

        /// <summary>
        /// Register values match the period in minutes except MIN_1, which is stored as 2; for
        /// example, 15 gives MIN_15 and 2 gives MIN_1. Any unlisted value, including 1, falls back
        /// to MIN_1.
        /// </summary>
        private IntegrationPeriod GetSuitableIntegrationPeriodForValue(ushort regval)
        {
            IntegrationPeriod integrtPeriod = Rennetix.Services.IntegrationPeriod.MIN_1;
            switch (regval)
            {
                case 2:
                    integrtPeriod = IntegrationPeriod.MIN_1;
                    break;
                case 5:
                    integrtPeriod = IntegrationPeriod.MIN_5;
                    break;
                case 8:
                    integrtPeriod = IntegrationPeriod.MIN_8;
                    break;
                case 10:
                    integrtPeriod = IntegrationPeriod.MIN_10;
                    break;
                case 15:
                    integrtPeriod = IntegrationPeriod.MIN_15;
                    break;
                case 20:
                    integrtPeriod = IntegrationPeriod.MIN_20;
                    break;
                case 30:
                    integrtPeriod = IntegrationPeriod.MIN_30;
                    break;
                case 60:
                    integrtPeriod = IntegrationPeriod.MIN_60;
                    break;
            }
            return integrtPeriod;

        }
        /// <summary>
        /// Inverse of GetSuitableIntegrationPeriodForValue, e.g. MIN_1 writes 2 and MIN_30 writes
        /// 30. A member not in the switch writes 0, which the read side turns into MIN_1.
        /// </summary>
        private ushort GetSuitableValueforEnum(IntegrationPeriod intprd)
        {
            ushort val = 0;
            switch (intprd)
            {
                case IntegrationPeriod.MIN_1:
                    val = 2;
                    break;
                case IntegrationPeriod.MIN_5:
                    val = 5;
                    break;
                case IntegrationPeriod.MIN_8:
                    val = 8;
                    break;
                case IntegrationPeriod.MIN_10:
                    val = 10;
                    break;
                case IntegrationPeriod.MIN_15:
                    val = 15;
                    break;
                case IntegrationPeriod.MIN_20:
                    val = 20;
                    break;
                case IntegrationPeriod.MIN_30:
                    val = 30;
                    break;
                case IntegrationPeriod.MIN_60:
                    val = 60;
                    break;
            }
            return val;

        }

        #endregion

    }
}
