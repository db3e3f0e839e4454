/*
 * Reads and writes the device's measurement configuration over Modbus across three register
 * blocks. Two averaging periods sit at m_Address, two more at 0x023D, and six storage,
 * synchronisation-signal and period registers at 0x023F, directly after the 0x023D block. Reads
 * and writes handle the blocks in that fixed order, stop at the first failure and return its
 * result. Private converters translate between raw register codes and the IntegrationPeriod and
 * IntegrationTop enums, and the write path uses the inverse converters.
 */
using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueMeasurementConfigurationA40v2 : DirisValueDirisMeterA40v2Configuration 
    {
        /// <summary>
        /// Block of six registers, 0x023F to 0x0244: four storage flags, the synchronisation signal
        /// and the P10 synchronisation period, in that order.
        /// </summary>
        const ushort m_addressSyncTops = 0x023F;
        const ushort m_lengthSyncTops = 0x0006;

        /// <summary>
        /// Two registers, 0x023D and 0x023E, holding the AvgMaxUV code and then the AvgMaxF code.
        /// </summary>
        const ushort m_addressUVF = 0x023D;
        const ushort m_lengthUVF = 2;
        
        public DirisValueMeasurementConfigurationA40v2(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentMeasurementA40v2();
        }

        /// <summary>
        /// Calls the base update with null, so any cacheParam passed in is not forwarded.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            base.UpdateServiceValue(null);
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult rslt;
            ushort[] values;
            ProtocolModBus.ProtocolModBus protoMdbs = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentMeasurementA40v2 valuesect = (m_serviceValue as CSectionContentMeasurementA40v2);

            // First block: values[0] and values[1] become AvgMaxI and AvgMaxPQS, so m_Length must
            // be at least 2.
            values = protoMdbs.ReadOperation(m_Address, m_Length);

            if (values != null)
            {
                valuesect.AvgMaxI = GetSuitableIntegrationPeriodForValue(values[0]);
                valuesect.AvgMaxPQS = GetSuitableIntegrationPeriodForValue(values[1]);

                // This success result is built before the other blocks are read and is replaced by
                // the results of readUVF and readSynchroTops below.
                rslt = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);

                // The remaining blocks are read only while each step succeeds; if readUVF fails,
                // readSynchroTops is skipped and that failure is returned, while fields already
                // set from earlier blocks stay in the section content.
                if (rslt != null && rslt.Success)
                {
                    rslt = readUVF(s_dev_name, param, ref valuesect);
                    if (rslt != null && rslt.Success)
                    {
                        rslt = readSynchroTops(s_dev_name, param, ref valuesect);
                    }
                }
            }
            else
            {
                rslt = new CmdResult(s_dev_name, Cfg.ServiceName, CmdResult.ECommandResult.CR_EXEC_FAILED, string.Format("Unable to read the data"));
            }

            return rslt;
        }

        private IntegrationPeriod GetSuitableIntegrationPeriodForValue(ushort regval)
        {
            // This code table differs from the A20v3 one: for example, 300 maps to _5MIN, 3600 to
            // _60MIN and 10 to _10SEC, while 2 and any unknown code give _15MIN.
            IntegrationPeriod retVal = IntegrationPeriod._15MIN;

            switch (regval)
            {
                case 2:
                    retVal = IntegrationPeriod._15MIN;
                    break;
                case 10:
                    retVal = IntegrationPeriod._10SEC;
                    break;
                case 300:
                    retVal = IntegrationPeriod._5MIN;
                    break;
                case 480:
                    retVal = IntegrationPeriod._8MIN;
                    break;
                case 600:
                    retVal = IntegrationPeriod._10MIN;
                    break;
                case 900:
                    retVal = IntegrationPeriod._15MIN_1;
                    break;
                case 1200:
                    retVal = IntegrationPeriod._20MIN;
                    break;
                case 1800:
                    retVal = IntegrationPeriod._30MIN;
                    break;
                case 3600:
                    retVal = IntegrationPeriod._60MIN;
                    break;
            }

            return retVal;
        }

        private IntegrationTop GetSuitableIntegrationTop(ushort regval)
        {
            // Only code 1 yields EXT; 0 and any other code give NA.
            IntegrationTop retVal = IntegrationTop.NA;

            switch (regval)
            {
                case 0:
                    retVal = IntegrationTop.NA;
                    break;
                case 1:
                    retVal = IntegrationTop.EXT;
                    break;
            }

            return retVal;
        }

        private IntegrationPeriod GetSuitableSynchronizationPeriodP10(ushort regval)
        {
            // Accepts only the codes 300 to 1800 listed below; anything else, including 3600 and
            // 10, falls back to _5MIN.
            IntegrationPeriod retVal = IntegrationPeriod._5MIN;

            switch (regval)
            {
                case 300:
                    retVal = IntegrationPeriod._5MIN;
                    break;
                case 480:
                    retVal = IntegrationPeriod._8MIN;
                    break;
                case 600:
                    retVal = IntegrationPeriod._10MIN;
                    break;
                case 900:
                    retVal = IntegrationPeriod._15MIN_1;
                    break;
                case 1200:
                    retVal = IntegrationPeriod._20MIN;
                    break;
                case 1800:
                    retVal = IntegrationPeriod._30MIN;
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Fills the section content passed in and returns its own success or failure, so
        /// ReadServiceForced can decide whether to go on.
        /// </summary>
        private ICmdResult readUVF(string s_dev_name, object param,ref CSectionContentMeasurementA40v2 sectioncontent)
        {
            ICmdResult rslt;
            ushort[] values;
            ProtocolModBus.ProtocolModBus protoMdbs = Protocol as ProtocolModBus.ProtocolModBus;

            // values[0] feeds AvgMaxUV and values[1] feeds AvgMaxF, both through the same code
            // table as AvgMaxI.
            values = protoMdbs.ReadOperation(m_addressUVF, m_lengthUVF);

            if (values != null)
            {
                sectioncontent.AvgMaxUV = GetSuitableIntegrationPeriodForValue(values[0]);
                sectioncontent.AvgMaxF = GetSuitableIntegrationPeriodForValue(values[1]);
                rslt = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                rslt = new CmdResult(s_dev_name, Cfg.ServiceName, CmdResult.ECommandResult.CR_EXEC_FAILED, string.Format("Unable to read the data"));
            }

            return rslt;
        }

        private ICmdResult readSynchroTops(string s_dev_name, object param, ref CSectionContentMeasurementA40v2 sectioncontent)
        {
            ICmdResult rslt;
            ushort[] values;
            ProtocolModBus.ProtocolModBus protoMdbs = Protocol as ProtocolModBus.ProtocolModBus;

            values = protoMdbs.ReadOperation(m_addressSyncTops, m_lengthSyncTops);

            if (values != null)
            {
                // Any nonzero register reads as true; the write path stores true as 1 and false as
                // 0.
                sectioncontent.PowerStoragePplus = values[0] != 0;
                sectioncontent.PowerStoragePminus = values[1] != 0;
                sectioncontent.PowerStorageQplus = values[2] != 0;
                sectioncontent.PowerStorageQminus = values[3] != 0;
                sectioncontent.MeanPowerSynchronizationSignal = (IntegrationTop)values[4];
                // Uses the narrower P10 table, so a code such as 10 read here becomes _5MIN rather
                // than _10SEC.
                sectioncontent.SynchronizationPeriodP10 = GetSuitableSynchronizationPeriodP10(values[5]);
                rslt = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                rslt = new CmdResult(s_dev_name, Cfg.ServiceName, CmdResult.ECommandResult.CR_EXEC_FAILED, string.Format("Unable to read the data"));
            }

            return rslt;
        }


        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service,
                                                       CValue value, Protocol.Protocol protocol)
        {
            ICmdResult rslt = null;
            ushort[] values;
            ProtocolModBus.ProtocolModBus protoMdbs = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg protoService = service as ServiceModBusCfg;
            CSectionContentMeasurementA40v2 sectioncontent = value as CSectionContentMeasurementA40v2;

            if (sectioncontent != null)
            {
                // Same two-register layout as the read: AvgMaxI, then AvgMaxPQS, at m_Address.
                values = new ushort[2];

                values[0] = GetSuitableValueforEnum(sectioncontent.AvgMaxI);
                values[1] = GetSuitableValueforEnum(sectioncontent.AvgMaxPQS);

                rslt = protoMdbs.Write(s_dev_name, protoService, m_Address, values);

                // Follows the read order: main block, then the 0x023D block, then the 0x023F
                // block. A failed write stops the sequence, so earlier blocks may already be
                // changed on the device while later ones are not.
                if (rslt != null && rslt.Success)
                {
                    rslt = WriteUVF(s_dev_name, service, protocol, sectioncontent);
                    if (rslt != null && rslt.Success)
                    {
                        rslt = WriteSyncTopsAndPeriod(s_dev_name, service, protocol, sectioncontent);
                    }
                }
            }
            else
            {
                // Nothing is written when the value is not this section's content type.
                rslt = new CmdResult(s_dev_name, protoService.ServiceName, CmdResult.ECommandResult.CR_COMMAND_INCOMPATIBLE);
            }

            return rslt;
        }

        /// <summary>
        /// Writes AvgMaxUV and then AvgMaxF to the two registers at 0x023D, using the same code
        /// table as the main block.
        /// </summary>
        private ICmdResult WriteUVF(string s_dev_name, ServiceCfg service, Protocol.Protocol protocol, CSectionContentMeasurementA40v2 sectioncontent)
        {
            ICmdResult rslt = null;
            ushort[] values;
            ProtocolModBus.ProtocolModBus protoMdbs = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg protoService = service as ServiceModBusCfg;

            if (sectioncontent != null)
            {
                values = new ushort[2];

                values[0] = GetSuitableValueforEnum(sectioncontent.AvgMaxUV);
                values[1] = GetSuitableValueforEnum(sectioncontent.AvgMaxF);

                rslt = protoMdbs.Write(s_dev_name, protoService, m_addressUVF, values);
            }
            else
            {
                rslt = new CmdResult(s_dev_name, protoService.ServiceName, CmdResult.ECommandResult.CR_COMMAND_INCOMPATIBLE);
            }

            return rslt;
        }

        private ICmdResult WriteSyncTopsAndPeriod(string s_dev_name, ServiceCfg service, Protocol.Protocol protocol, CSectionContentMeasurementA40v2 sectioncontent)
        {
            ICmdResult rslt = null;
            ushort[] values;
            ProtocolModBus.ProtocolModBus protoMdbs = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg protoService = service as ServiceModBusCfg;

            if (sectioncontent != null)
            {
                // Six registers matching the readSynchroTops layout: four flags as 1 or 0, the
                // signal code, then the P10 period code.
                values = new ushort[6];

                values[0] = (ushort)(sectioncontent.PowerStoragePplus ? 1 : 0);
                values[1] = (ushort)(sectioncontent.PowerStoragePminus ? 1 : 0);
                values[2] = (ushort)(sectioncontent.PowerStorageQplus ? 1 : 0);
                values[3] = (ushort)(sectioncontent.PowerStorageQminus ? 1 : 0);
                values[4] = GetSuitableValueforSyncTop(sectioncontent.MeanPowerSynchronizationSignal);
                // Goes through the general enum table, so _5MIN becomes 300 and _30MIN becomes
                // 1800, matching the codes GetSuitableSynchronizationPeriodP10 accepts.
                values[5] = GetSuitableValueforEnum(sectioncontent.SynchronizationPeriodP10);

                rslt = protoMdbs.Write(s_dev_name, protoService, m_addressSyncTops, values);
            }
            else
            {
                rslt = new CmdResult(s_dev_name, protoService.ServiceName, CmdResult.ECommandResult.CR_COMMAND_INCOMPATIBLE);
            }

            return rslt;
        }

        private ushort GetSuitableValueforEnum(IntegrationPeriod intprd)
        {
            // Inverse of GetSuitableIntegrationPeriodForValue for every listed code; an enum value
            // not listed is written as 0.
            ushort retVal = 0;
            switch (intprd)
            {
                case IntegrationPeriod._15MIN:
                    retVal = 2;
                    break;
                case IntegrationPeriod._10SEC:
                    retVal = 10;
                    break;
                case IntegrationPeriod._5MIN:
                    retVal = 300;
                    break;
                case IntegrationPeriod._8MIN:
                    retVal = 480;
                    break;
                case IntegrationPeriod._10MIN:
                    retVal = 600;
                    break;
                case IntegrationPeriod._15MIN_1:
                    retVal = 900;
                    break;
                case IntegrationPeriod._20MIN:
                    retVal = 1200;
                    break;
                case IntegrationPeriod._30MIN:
                    retVal = 1800;
                    break;
                case IntegrationPeriod._60MIN:
                    retVal = 3600;
                    break;
            }

            return retVal;
        }

        private ushort GetSuitableValueforSyncTop(IntegrationTop inttop)
        {
            // NA becomes 0 and EXT becomes 1; any other enum value is written as 0.
            ushort retVal = 0;
            switch (inttop)
            {
                case IntegrationTop.NA:
                    retVal = 0;
                    break;
                case IntegrationTop.EXT:
                    retVal = 1;
                    break;
            }

            return retVal;
        }
    }
}
