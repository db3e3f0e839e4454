/*
 * Reads and writes the A60 meter's measurement integration settings as three separate two-register
 * blocks. The first block holds AvgMaxI/AvgMaxPQS at the XML-configured m_Address, the second
 * holds AvgMaxUV/AvgMaxF at fixed 0x023D, and the third holds the mean power synchronization
 * signal and the P10 synchronization period at fixed 0xE00A. Reading and writing both walk the
 * blocks in that order, and each step runs only if the previous one succeeded. The first failure
 * is therefore the result returned, and later blocks are left untouched. Period registers hold
 * plain numbers such as 2, 10 or 300, which switch tables translate to and from IntegrationPeriod
 * rather than casting them.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Device Class
    /// </summary>
    public class DirisValueMeasurementConfigurationA60 : DirisValueDirisMeterA60Configuration
    {
        /// <summary> Modbus value : address </summary>
        const UInt16 m_addressSyncTops = 0xe00a;
        /// <summary> Modbus value : length </summary>
        const UInt16 m_lengthSyncTops = 0x0002;

        /// <summary> Modbus value : address </summary>
        const UInt16 m_addressUVF = 0x023d;
        /// <summary> Modbus value : length </summary>
        const UInt16 m_lengthUVF = 0x0002;

        /// <summary>
        /// Constructor
        /// </summary>
        public DirisValueMeasurementConfigurationA60(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            // All three reads fill this one shared instance in place.
            m_serviceValue = new CSectionContentMeasurementA60();
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult cmdResult;
            UInt16[] tb = null;

            ProtocolModBus.ProtocolModBus protoModBus = Protocol as ProtocolModBus.ProtocolModBus;

            CSectionContentMeasurementA60 measConfig = m_serviceValue as CSectionContentMeasurementA60;

            // Only the first two registers of this block are decoded, so m_Length must be at least
            // 2.
            tb = protoModBus.ReadOperation(m_Address, m_Length);

            if (tb != null)
            {
                // Both values pass through the period table, so a register holding 900 becomes
                // p900, while an unlisted value such as 60 becomes p2.
                measConfig.AvgMaxI = GetSuitableIntegrationPeriodForValue(tb[0]);
                measConfig.AvgMaxPQS = GetSuitableIntegrationPeriodForValue(tb[1]);
                cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);

                // The OK result is a placeholder that each later read replaces. If the UVF read
                // fails, the sync block is not read and that failure is returned, while measConfig
                // already holds the AvgMaxI/PQS values decoded above.
                if (cmdResult != null && cmdResult.Success)
                {
                    // The helpers set properties on the same shared object that m_serviceValue
                    // refers to.
                    cmdResult = readUVF(s_dev_name, param, ref measConfig);
                    if (cmdResult != null && cmdResult.Success)
                    {
                        cmdResult = readSynchroTops(s_dev_name, param, ref measConfig);
                    }
                }
            }
            else
            {
                // read error
                cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, (int)eCmdResult.DATA_NOT_READY,
                    String.Format("Unable to read the data"));
            }
            
            return cmdResult;
        }

        /// <summary>
        /// Maps the register number to its IntegrationPeriod member, covering nine values from 2 to
        /// 3600. Any other value, including 0, falls back to p2 without reporting an error.
        /// </summary>
        private IntegrationPeriod GetSuitableIntegrationPeriodForValue(ushort regval)
        {
            IntegrationPeriod integPeriod = IntegrationPeriod.p2;
            switch(regval)
            {
                case 2:
                    integPeriod = IntegrationPeriod.p2;
                    break;
                case 10:
                    integPeriod = IntegrationPeriod.p10;
                    break;
                case 300:
                    integPeriod = IntegrationPeriod.p300;
                    break;
                case 480:
                    integPeriod = IntegrationPeriod.p480;
                    break;
                case 600:
                    integPeriod = IntegrationPeriod.p600;
                    break;
                case 900:
                    integPeriod = IntegrationPeriod.p900;
                    break;
                case 1200:
                    integPeriod = IntegrationPeriod.p1200;
                    break;
                case 1800:
                    integPeriod = IntegrationPeriod.p1800;
                    break;
                case 3600:
                    integPeriod = IntegrationPeriod.p3600;
                    break;
            }

            return integPeriod;
        }

        private IntegrationTop GetSuitableIntegrationTop(ushort regval)
        {
            IntegrationTop integTop = IntegrationTop.I2xIn;
            switch(regval)
            {
                case 0:
                    integTop = IntegrationTop.I2xIn;
                    break;
                case 1:
                    integTop = IntegrationTop.Imax;
                    break;
            }

            return integTop;
        }

        /// <summary>
        /// This table covers only 300, 480, 600, 900, 1200 and 1800. Every other register value,
        /// including 2, 10 and 3600, decodes as p300.
        /// </summary>
        private IntegrationPeriod GetSuitableSynchronizationPeriodP10(ushort regval)
        {
            IntegrationPeriod integPeriod = IntegrationPeriod.p300;
            switch (regval)
            {
                case 300:
                    integPeriod = IntegrationPeriod.p300;
                    break;
                case 480:
                    integPeriod = IntegrationPeriod.p480;
                    break;
                case 600:
                    integPeriod = IntegrationPeriod.p600;
                    break;
                case 900:
                    integPeriod = IntegrationPeriod.p900;
                    break;
                case 1200:
                    integPeriod = IntegrationPeriod.p1200;
                    break;
                case 1800:
                    integPeriod = IntegrationPeriod.p1800;
                    break;
            }

            return integPeriod;
        }
        private ICmdResult readUVF(string s_dev_name, object param, ref CSectionContentMeasurementA60 sectioncontent)
        {
            ICmdResult cmdResult;
            UInt16[] tb = null;

            ProtocolModBus.ProtocolModBus protoModBus = Protocol as ProtocolModBus.ProtocolModBus;
            
            // Reads the fixed two-register block at 0x023D, independent of the XML address.
            tb = protoModBus.ReadOperation(m_addressUVF, m_lengthUVF);

            if (tb != null)
            {
                // AvgMaxUV and AvgMaxF use the same period table as the main block, with the same
                // p2 fallback.
                sectioncontent.AvgMaxUV = GetSuitableIntegrationPeriodForValue(tb[0]);
                sectioncontent.AvgMaxF = GetSuitableIntegrationPeriodForValue(tb[1]);
                cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // read error
                cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, (int)eCmdResult.DATA_NOT_READY,
                    String.Format("Unable to read the data"));
            }

            return cmdResult;
        }

        private ICmdResult readSynchroTops(string s_dev_name, object param, ref CSectionContentMeasurementA60 sectioncontent)
        {
            ICmdResult cmdResult;
            UInt16[] tb = null;

            ProtocolModBus.ProtocolModBus protoModBus = Protocol as ProtocolModBus.ProtocolModBus;

            // Reads the fixed two-register block at 0xE00A.
            tb = protoModBus.ReadOperation(m_addressSyncTops, m_lengthSyncTops);

            if (tb != null)
            {
                // The signal register is cast directly to IntegrationTop, while the period goes
                // through the narrower P10 table. On writing, GetSuitableValueforSyncTop turns the
                // signal back into 0 or 1.
                sectioncontent.MeanPowerSynchronizationSignal = (IntegrationTop)tb[0];
                sectioncontent.SynchronizationPeriodP10 = GetSuitableSynchronizationPeriodP10(tb[1]);
                cmdResult = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // read error
                cmdResult = new CmdResult(s_dev_name, Cfg.ServiceName, (int)eCmdResult.DATA_NOT_READY,
                    String.Format("Unable to read the data"));
            }

            return cmdResult;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
               ICmdResult cmdResult = null;

            // Write data
            ProtocolModBus.ProtocolModBus protoModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg mbService = service as ServiceModBusCfg;
               CSectionContentMeasurementA60 measConfig = value as CSectionContentMeasurementA60;
            // Any value that is not a CSectionContentMeasurementA60 returns INCOMPLETE_REQUEST
            // with nothing written.
            if (measConfig != null)
            {
                UInt16[] dataToWrite = new UInt16[2];
                // Each enum is turned back into its register number, so p1800 is written as 1800.
                dataToWrite[0] = GetSuitableValueforEnum(measConfig.AvgMaxI);
                dataToWrite[1] = GetSuitableValueforEnum(measConfig.AvgMaxPQS);
                cmdResult = protoModBus.Write(s_dev_name, mbService, m_Address, dataToWrite);

                // The blocks are written in the order main, UVF, sync. A failed write stops the
                // sequence and its result is returned, so the blocks written before it remain
                // changed on the device.
                if (cmdResult != null && cmdResult.Success)
                {
                    cmdResult = WriteUVF(s_dev_name, service, protocol, measConfig);

                    if (cmdResult != null && cmdResult.Success)
                    {
                        cmdResult = WriteSyncTopsAndPeriod(s_dev_name, service, protocol, measConfig);
                    }
                }
            }
            else
            {
                // write error
                cmdResult = new CmdResult(s_dev_name, mbService.ServiceName, (int)eCmdResult.INCOMPLETE_REQUEST);
            }

            return cmdResult;
        }
        private ICmdResult WriteUVF(string s_dev_name, ServiceCfg service, Protocol.Protocol protocol, CSectionContentMeasurementA60 sectioncontent)
        {
            ICmdResult cmdResult = null;

            // Write data
            ProtocolModBus.ProtocolModBus protoModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg mbService = service as ServiceModBusCfg;
            if (sectioncontent != null)
            {
                UInt16[] dataToWrite = new UInt16[2];
                dataToWrite[0] = GetSuitableValueforEnum(sectioncontent.AvgMaxUV);
                dataToWrite[1] = GetSuitableValueforEnum(sectioncontent.AvgMaxF);
                // AvgMaxUV goes to 0x023D and AvgMaxF to the register after it, in one Write.
                cmdResult = protoModBus.Write(s_dev_name, mbService, m_addressUVF, dataToWrite);
            }
            else
            {
                // write error
                cmdResult = new CmdResult(s_dev_name, mbService.ServiceName, (int)eCmdResult.INCOMPLETE_REQUEST);
            }

            return cmdResult;
        }

        private ICmdResult WriteSyncTopsAndPeriod(string s_dev_name, ServiceCfg service, Protocol.Protocol protocol, CSectionContentMeasurementA60 sectioncontent)
        {
            ICmdResult cmdResult = null;

            // Write data
            ProtocolModBus.ProtocolModBus protoModBus = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg mbService = service as ServiceModBusCfg;
            if (sectioncontent != null)
            {
                UInt16[] dataToWrite = new UInt16[2];
                // Index 0 is the signal code and index 1 the P10 period number, both written in
                // one call to 0xE00A.
                dataToWrite[0] = GetSuitableValueforSyncTop(sectioncontent.MeanPowerSynchronizationSignal);
                dataToWrite[1] = GetSuitableValueforEnum(sectioncontent.SynchronizationPeriodP10);
                cmdResult = protoModBus.Write(s_dev_name, mbService, m_addressSyncTops, dataToWrite);
            }
            else
            {
                // write error
                cmdResult = new CmdResult(s_dev_name, mbService.ServiceName, (int)eCmdResult.INCOMPLETE_REQUEST);
            }

            return cmdResult;
        }

        /// <summary>
        /// Inverse of the period table, so p480 becomes 480. An IntegrationPeriod outside the nine
        /// listed cases is written as 0.
        /// </summary>
        private UInt16 GetSuitableValueforEnum(IntegrationPeriod intprd)
        {
            UInt16 toReturnValue = 0;
            switch (intprd)
            {
                case IntegrationPeriod.p2:
                    toReturnValue = 2;
                    break;
                case IntegrationPeriod.p10:
                    toReturnValue = 10;
                    break;
                case IntegrationPeriod.p300:
                    toReturnValue = 300;
                    break;
                case IntegrationPeriod.p480:
                    toReturnValue = 480;
                    break;
                case IntegrationPeriod.p600:
                    toReturnValue = 600;
                    break;
                case IntegrationPeriod.p900:
                    toReturnValue = 900;
                    break;
                case IntegrationPeriod.p1200:
                    toReturnValue = 1200;
                    break;
                case IntegrationPeriod.p1800:
                    toReturnValue = 1800;
                    break;
                case IntegrationPeriod.p3600:
                    toReturnValue = 3600;
                    break;
            }

            return toReturnValue;
        }

        /// <summary>
        /// I2xIn is written as 0 and Imax as 1; any other IntegrationTop value also yields 0.
        /// </summary>
        private UInt16 GetSuitableValueforSyncTop(IntegrationTop inttop)
        {
            UInt16 toReturnValue = 0;
            switch (inttop)
            {
                case IntegrationTop.I2xIn:
                    toReturnValue = 0;
                    break;
                case IntegrationTop.Imax:
                    toReturnValue = 1;
                    break;
            }

            return toReturnValue;
        }
    }
}
