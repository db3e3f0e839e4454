/*
 * Reads and writes the measurement section of a device configuration as three pairs of Modbus
 * registers. The pairs are AvgMaxI and AvgMaxPQS at the configured address, AvgMaxUV and AvgMaxF
 * at a fixed address, and MeanPowerSynchronizationSignal with SynchronizationPeriodP10 at another
 * fixed address. Register values are coded numbers that the helper methods translate to and from
 * IntegrationPeriod and IntegrationTop members. Reads and writes handle the pairs in the same
 * order, and each step runs only when the previous one succeeded.
 */
using Rennetix.Protocol;
using Rennetix.DCSDataAccessLayer;
using Rennetix.Device;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueMeasurementConfigurationA80 : DirisValueA80Configuration
    {
        /// <summary>
        /// Two registers at this address: the synchronization signal, then the P10 synchronization
        /// period.
        /// </summary>
        const ushort m_addressSyncTops = 0xe00a;   //57354 sync powertops
        const ushort m_lengthSyncTops = 2;
        /// <summary>
        /// Two registers at this address: AvgMaxUV then AvgMaxF, coded like the periods at
        /// m_Address.
        /// </summary>
        const ushort m_addressUVF = 0x23D;	//573
        const ushort m_lengthUVF = 2;

        public DirisValueMeasurementConfigurationA80(XElement xml_node_param)
            : base(xml_node_param)
        {
            // ReadServiceForced casts m_serviceValue back to CSectionContentMeasurementA80, so
            // these types must match.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentMeasurementA80();
        }
        /// <summary>
        /// Does nothing; ReadServiceForced sets the section fields directly.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {

        }
        /// <summary>
        /// Reads the configured pair first. If that read returns null, the UVF and synchronization
        /// registers are not read and ERROR_DEVICE_FAILED is returned.
        /// </summary>
        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmd_result;
            ushort[] ret_val;
            ProtocolModBus.ProtocolModBus p_mb = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentMeasurementA80 service_mes = m_serviceValue as CSectionContentMeasurementA80;

            // The configured length must cover at least two registers, since indexes 0 and 1 are
            // both read.
            ret_val = p_mb.ReadOperation(m_Address, m_Length);
            if (ret_val != null)
            {
                // Register 0 holds the AvgMaxI code and register 1 the AvgMaxPQS code. For
                // example, 300 and 900 give PERIODE_5_MIN and PERIODE_15_MIN.
                service_mes.AvgMaxI = GetSuitableIntegrationPeriodForValue(ret_val[0]);
                service_mes.AvgMaxPQS = GetSuitableIntegrationPeriodForValue(ret_val[1]);

                // This OK result only marks a step; on full success the result from
                // readSynchroTops is returned instead.
                cmd_result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                if ((null != cmd_result) && cmd_result.Success)
                {
                    // A failure in a later read returns its error, but fields set by earlier steps
                    // stay changed in the service value.
                    cmd_result = readUVF(s_dev_name, param, ref service_mes);
                    if ((null != cmd_result) && cmd_result.Success)
                    {
                        cmd_result = readSynchroTops(s_dev_name, param, ref service_mes);
                    }
                }
            }
            else cmd_result = new CmdResult(s_dev_name, Cfg.ServiceName, CmdResult.ERROR_DEVICE_FAILED, string.Format("Unable to read the data"));
            return cmd_result;
        }
        /// <summary>
        /// Unknown codes fall back to PERIODE_5_SEC. Example: 900 gives PERIODE_15_MIN and 7 gives
        /// PERIODE_5_SEC. GetSuitableValueforEnum is the inverse, so each listed code survives a
        /// write and a read back.
        /// </summary>
        IntegrationPeriod GetSuitableIntegrationPeriodForValue(ushort regval)
        {
            IntegrationPeriod val = IntegrationPeriod.PERIODE_5_SEC;
            switch (regval)
            {
                case 2:
                    val = IntegrationPeriod.PERIODE_5_SEC;
                    break;
                case 10:
                    val = IntegrationPeriod.PERIODE_15_SEC;
                    break;
                case 300:
                    val = IntegrationPeriod.PERIODE_5_MIN;
                    break;
                case 480:
                    val = IntegrationPeriod.PERIODE_8_MIN;
                    break;
                case 600:
                    val = IntegrationPeriod.PERIODE_10_MIN;
                    break;
                case 900:
                    val = IntegrationPeriod.PERIODE_15_MIN;
                    break;
                case 1200:
                    val = IntegrationPeriod.PERIODE_20_MIN;
                    break;
                case 1800:
                    val = IntegrationPeriod.PERIODE_30_MIN;
                    break;
                case 3600:
                    val = IntegrationPeriod.PERIODE_60_MIN;
                    break;
                default: break;
            }
            return val;
        }
        /// <summary>
        /// Code 0 and any unknown code give TOP_INTERNAL; code 1 gives TOP_EXTERNAL.
        /// </summary>
        IntegrationTop GetSuitableIntegrationTop(ushort regval)
        {
            IntegrationTop val = IntegrationTop.TOP_INTERNAL;
            switch (regval)
            {
                case 0:
                    val = IntegrationTop.TOP_INTERNAL;
                    break;
                case 1:
                    val = IntegrationTop.TOP_EXTERNAL;
                    break;
                default: break;
            }
            return val;
        }
        /// <summary>
        /// Accepts only the codes from 300 to 1800. Anything else, including 2, 10 and 3600, gives
        /// PERIODE_5_MIN.
        /// </summary>
        IntegrationPeriod GetSuitableSynchronizationPeriodP10(ushort regval)
        {
            IntegrationPeriod val = IntegrationPeriod.PERIODE_5_MIN;
            switch (regval)
            {
                case 300:
                    val = IntegrationPeriod.PERIODE_5_MIN;
                    break;
                case 480:
                    val = IntegrationPeriod.PERIODE_8_MIN;
                    break;
                case 600:
                    val = IntegrationPeriod.PERIODE_10_MIN;
                    break;
                case 900:
                    val = IntegrationPeriod.PERIODE_15_MIN;
                    break;
                case 1200:
                    val = IntegrationPeriod.PERIODE_20_MIN;
                    break;
                case 1800:
                    val = IntegrationPeriod.PERIODE_30_MIN;
                    break;
                default: break;
            }
            return val;
        }

        /// <summary>
        /// Reads two registers at m_addressUVF into AvgMaxUV and AvgMaxF through the same code
        /// table as the main pair. A null read gives ERROR_DEVICE_FAILED and leaves both fields
        /// unchanged.
        /// </summary>
        private ICmdResult readUVF(string s_dev_name, object param, ref CSectionContentMeasurementA80 sectioncontent)
        {
            ICmdResult cmd_result;
            ushort[] ret_val;
            ProtocolModBus.ProtocolModBus p_mb = Protocol as ProtocolModBus.ProtocolModBus;
            ret_val = p_mb.ReadOperation(m_addressUVF, m_lengthUVF);
            if (ret_val != null)
            {
                sectioncontent.AvgMaxUV = GetSuitableIntegrationPeriodForValue(ret_val[0]);
                sectioncontent.AvgMaxF = GetSuitableIntegrationPeriodForValue(ret_val[1]);        
                cmd_result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else cmd_result = new CmdResult(s_dev_name, Cfg.ServiceName, CmdResult.ERROR_DEVICE_FAILED, string.Format("Unable to read the data"));
            return cmd_result;
        }
        /// <summary>
        /// Reads the synchronization signal and the P10 period from m_addressSyncTops. A null read
        /// gives ERROR_DEVICE_FAILED and leaves both fields unchanged.
        /// </summary>
        private ICmdResult readSynchroTops(string s_dev_name, object param, ref CSectionContentMeasurementA80 sectioncontent)
        {
            ICmdResult cmd_result;
            ushort[] ret_val;
            ProtocolModBus.ProtocolModBus p_mb = Protocol as ProtocolModBus.ProtocolModBus;
            ret_val = p_mb.ReadOperation(m_addressSyncTops, m_lengthSyncTops);
            if (ret_val != null)
            {
                // The first register is cast straight to IntegrationTop rather than mapped through
                // GetSuitableIntegrationTop.
                sectioncontent.MeanPowerSynchronizationSignal = (IntegrationTop)ret_val[0];
                sectioncontent.SynchronizationPeriodP10 = GetSuitableSynchronizationPeriodP10(ret_val[1]);

                cmd_result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else cmd_result = new CmdResult(s_dev_name, Cfg.ServiceName, CmdResult.ERROR_DEVICE_FAILED, string.Format("Unable to read the data"));
            return cmd_result;
        }
        #region Write management

        /// <summary>
        /// Writes AvgMaxI and AvgMaxPQS to m_Address, then the UVF pair, then the synchronization
        /// pair. A value that is not CSectionContentMeasurementA80 writes nothing and returns
        /// ERROR_INVALID_PARAMETER. Writes already done are not undone when a later one fails, and
        /// the failing result is returned.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult cmd_result = null;
            ushort[] write_value;
            ProtocolModBus.ProtocolModBus p_mb = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg service_mb_cfg = service as ServiceModBusCfg;

            CSectionContentMeasurementA80 service_mes = value as CSectionContentMeasurementA80;
            if (service_mes != null)
            {
                write_value = new ushort[2];
                // Example: PERIODE_8_MIN becomes 480, which GetSuitableIntegrationPeriodForValue
                // turns back into PERIODE_8_MIN on the next read.
                write_value[0] = GetSuitableValueforEnum(service_mes.AvgMaxI);
                write_value[1] = GetSuitableValueforEnum(service_mes.AvgMaxPQS);
                cmd_result = p_mb.Write(s_dev_name, service_mb_cfg, m_Address, write_value);
                // The UVF write is attempted only after the first pair succeeds, and the
                // synchronization write only after the UVF write succeeds.
                if ((null != cmd_result) && cmd_result.Success)
                {
                    cmd_result = WriteUVF(s_dev_name, service, protocol, service_mes);
                    if ((null != cmd_result) && cmd_result.Success)
                    {
                        cmd_result = WriteSyncTopsAndPeriod(s_dev_name, service, protocol, service_mes);
                    }
                }
            }
            else
            {
                cmd_result = new CmdResult(s_dev_name, service_mb_cfg.ServiceName, CmdResult.ERROR_INVALID_PARAMETER);
            }
            return cmd_result;
        }
        /// <summary>
        /// Sends AvgMaxUV and AvgMaxF as two coded registers at m_addressUVF and returns the
        /// protocol's result unchanged.
        /// </summary>
        ICmdResult WriteUVF(string s_dev_name, ServiceCfg service, Protocol.Protocol protocol, CSectionContentMeasurementA80 sectioncontent)
        {
            ICmdResult cmd_result = null;
            ushort[] write_value;
            ProtocolModBus.ProtocolModBus p_mb = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg service_mb_cfg = service as ServiceModBusCfg;

            if (sectioncontent != null)
            {
                write_value = new ushort[2];
                write_value[0] = GetSuitableValueforEnum(sectioncontent.AvgMaxUV);
                write_value[1] = GetSuitableValueforEnum(sectioncontent.AvgMaxF);
                cmd_result = p_mb.Write(s_dev_name, service_mb_cfg, m_addressUVF, write_value);
            }
            else
            {
                cmd_result = new CmdResult(s_dev_name, service_mb_cfg.ServiceName, CmdResult.ERROR_INVALID_PARAMETER);
            }
            return cmd_result;
        }
        /// <summary>
        /// Sends the synchronization signal as 0 or 1 and the P10 period coded like the averaging
        /// periods, both at m_addressSyncTops.
        /// </summary>
        ICmdResult WriteSyncTopsAndPeriod(string s_dev_name, ServiceCfg service, Protocol.Protocol protocol, CSectionContentMeasurementA80 sectioncontent)
        {
            ICmdResult cmd_result = null;
            ushort[] write_value;
            ProtocolModBus.ProtocolModBus p_mb = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg service_mb_cfg = service as ServiceModBusCfg;

            if (sectioncontent != null)
            {
                write_value = new ushort[2];
                write_value[0] = GetSuitableValueforSyncTop(sectioncontent.MeanPowerSynchronizationSignal);
                write_value[1] = GetSuitableValueforEnum(sectioncontent.SynchronizationPeriodP10);
                cmd_result = p_mb.Write(s_dev_name, service_mb_cfg, m_addressSyncTops, write_value);
            }
            else
            {
                cmd_result = new CmdResult(s_dev_name, service_mb_cfg.ServiceName, CmdResult.ERROR_INVALID_PARAMETER);
            }
            return cmd_result;
        }

        /// <summary>
        /// Inverse of GetSuitableIntegrationPeriodForValue; an enum member outside the list writes
        /// 0.
        /// </summary>
        ushort GetSuitableValueforEnum(IntegrationPeriod intprd)
        {
            ushort val = 0;
            switch (intprd)
            {
                case IntegrationPeriod.PERIODE_5_SEC: val = 2; break;
                case IntegrationPeriod.PERIODE_15_SEC: val = 10; break;
                case IntegrationPeriod.PERIODE_5_MIN: val = 300; break;
                case IntegrationPeriod.PERIODE_8_MIN: val = 480; break;
                case IntegrationPeriod.PERIODE_10_MIN: val = 600; break;
                case IntegrationPeriod.PERIODE_15_MIN: val = 900; break;
                case IntegrationPeriod.PERIODE_20_MIN: val = 1200; break;
                case IntegrationPeriod.PERIODE_30_MIN: val = 1800; break;
                case IntegrationPeriod.PERIODE_60_MIN: val = 3600; break;
                default: break;
            }
            return val;
        }

        /// <summary>
        /// TOP_INTERNAL writes 0, TOP_EXTERNAL writes 1, and any other member also writes 0.
        /// </summary>
        ushort GetSuitableValueforSyncTop(IntegrationTop inttop)
        {
            ushort val = 0;
            switch (inttop)
            {
                case IntegrationTop.TOP_INTERNAL: val = 0; break;
                case IntegrationTop.TOP_EXTERNAL: val = 1; break;
               default: break;
            }
            return val;
        }
        #endregion
    }
}
