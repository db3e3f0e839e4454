using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueMeasurementConfigurationA40v3 : DirisValueDirisMeterA40v3Configuration
    {
        /// <summary>
        /// Six registers: four power storage flags, then the sync signal, then the P10 sync period.
        /// </summary>
        const ushort m_addressSyncTops = 0x023F;
        const ushort m_lengthSyncTops = 0x6;

        /// <summary>
        /// 0x023D plus two registers ends at 0x023E, so this block sits directly before the sync
        /// block at 0x023F.
        /// </summary>
        const ushort m_addressUVF = 0x023D;
        const ushort m_lengthUVF = 0x2;

        public DirisValueMeasurementConfigurationA40v3(XElement xml_node_param)
            : base(xml_node_param)
        {
            // The service value is the section content object that the read methods fill in place.
            m_protoValue = new ModBusValueList();

            m_serviceValue = new CSectionContentMeasurementA40v3();
        }

        /// <summary>
        /// Only forwards to the base override, which is empty.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
            base.UpdateServiceValue();
        }



        public override ICmdResult ReadServiceForced(String s_dev_name, object param)
        {
            ICmdResult result;

          // Fields are set on this object directly, so blocks read before a failure stay updated
          // even when an error result is returned.
          CSectionContentMeasurementA40v3 sectioncontent = (CSectionContentMeasurementA40v3)m_serviceValue;
        
            // Only the first two registers are used, so m_Length from XML must be at least 2 or
            // the indexing below throws.
            ushort[] regValues = ((ProtocolModBus.ProtocolModBus)Protocol).ReadOperation(m_Address, m_Length);
            if (regValues != null)
            {
                sectioncontent.AvgMaxI = GetSuitableIntegrationPeriodForValue(regValues[0]);
                sectioncontent.AvgMaxPQS = GetSuitableIntegrationPeriodForValue(regValues[1]);

                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
                // The UVF block is read only after the main block succeeds, and the sync block
                // only after UVF succeeds; the result of the last step taken is returned.
                if (result != null && result.Success)
                {
                    result = readUVF(s_dev_name, param, ref sectioncontent);
                    if (result != null && result.Success)
                    {
                        result = readSynchroTops(s_dev_name, param, ref sectioncontent);
                    }
                }
            }
            else
            {
                // A null read stops the chain before UVF or sync registers are touched.
                result = new CmdResult(s_dev_name, Cfg.ServiceName, (int)EServiceError.eErrorLinkSpecific, string.Format("Unable to read the data"));
            }
            return result;
        }

        /// <summary>
        /// Registers hold seconds. An unrecognised value falls back to Period_2s, so 60 reads back
        /// as Period_2s and a later write would send 2.
        /// </summary>
        IntegrationPeriod GetSuitableIntegrationPeriodForValue(ushort regval)
        {
            var intprd = IntegrationPeriod.Period_2s;

            switch (regval)
            {
                case 2: intprd = IntegrationPeriod.Period_2s; break;
                case 10: intprd = IntegrationPeriod.Period_10s; break;
                case 300: intprd = IntegrationPeriod.Period_300s; break;
                case 480: intprd = IntegrationPeriod.Period_480s; break;
                case 600: intprd = IntegrationPeriod.Period_600s; break;
                case 900: intprd = IntegrationPeriod.Period_900s; break;
                case 1200: intprd = IntegrationPeriod.Period_1200s; break;
                case 1800: intprd = IntegrationPeriod.Period_1800s; break;
                case 3600: intprd = IntegrationPeriod.Period_3600s; break;
            }

            return intprd;
        }

        /// <summary>
        /// Only 1 gives Rising; 0 and every other value give NotSupported.
        /// </summary>
        IntegrationTop GetSuitableIntegrationTop(ushort regval)
        {
            var inttop = IntegrationTop.NotSupported;

            switch (regval)
            {
                case 0: inttop = IntegrationTop.NotSupported; break;
                case 1: inttop = IntegrationTop.Rising; break;
            }

            return inttop;
        }

        /// <summary>
        /// Accepts only 300 to 1800 seconds. Anything else, including 2, 10 or 3600, becomes
        /// Period_300s.
        /// </summary>
        IntegrationPeriod GetSuitableSynchronizationPeriodP10(ushort regval)
        {
            var intprd = IntegrationPeriod.Period_300s;

            switch (regval)
            {
                case 300: intprd = IntegrationPeriod.Period_300s; break;
                case 480: intprd = IntegrationPeriod.Period_480s; break;
                case 600: intprd = IntegrationPeriod.Period_600s; break;
                case 900: intprd = IntegrationPeriod.Period_900s; break;
                case 1200: intprd = IntegrationPeriod.Period_1200s; break;
                case 1800: intprd = IntegrationPeriod.Period_1800s; break;
            }

            return intprd;
        }

        /// <summary>
        /// Reads the U/V and F averaging periods from 0x023D to 0x023E into the section content; a
        /// null read returns a link error.
        /// </summary>
        ICmdResult readUVF(String s_dev_name, object param, ref CSectionContentMeasurementA40v3 sectioncontent)
        {
            ICmdResult result;
      
            ushort[] regValues = ((ProtocolModBus.ProtocolModBus)Protocol).ReadOperation(m_addressUVF, m_lengthUVF);
            if (regValues != null)
            {
                sectioncontent.AvgMaxUV = GetSuitableIntegrationPeriodForValue(regValues[0]);
                sectioncontent.AvgMaxF = GetSuitableIntegrationPeriodForValue(regValues[1]);

                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, (int)EServiceError.eErrorLinkSpecific, string.Format("Unable to read the data"));
            }
            return result;
        }

        ICmdResult readSynchroTops(String s_dev_name, object param, ref CSectionContentMeasurementA40v3 sectioncontent)
        {
            ICmdResult result;
         
            // Reads the six-register sync block at 0x023F; a null read returns a link error and
            // leaves these fields unchanged.
            ushort[] regValues = ((ProtocolModBus.ProtocolModBus)Protocol).ReadOperation(m_addressSyncTops, m_lengthSyncTops);
            if (regValues != null)
            {
                // Any nonzero register counts as enabled; for example, a register value of 2 reads
                // as true and is written back as 1.
                sectioncontent.PowerStoragePplus = (regValues[0] == 0) ? false : true;
                sectioncontent.PowerStoragePminus = (regValues[1] == 0) ? false : true;
                sectioncontent.PowerStorageQplus = (regValues[2] == 0) ? false : true;
                sectioncontent.PowerStorageQminus = (regValues[3] == 0) ? false : true;

                // The raw register is cast to IntegrationTop without mapping, so an unnamed value
                // such as 2 is kept as is; on write, GetSuitableValueforSyncTop turns it into 0.
                sectioncontent.MeanPowerSynchronizationSignal = (IntegrationTop)regValues[4];
                sectioncontent.SynchronizationPeriodP10 = GetSuitableSynchronizationPeriodP10(regValues[5]);

                result = new CmdResultOK(s_dev_name, Cfg.ServiceName, this.ServiceValue);
            }
            else
            {
                result = new CmdResult(s_dev_name, Cfg.ServiceName, (int)EServiceError.eErrorLinkSpecific, string.Format("Unable to read the data"));
            }
            return result;
        }

        /// <summary>
        /// Writes the main, UVF and sync blocks in that order, stopping at the first failure;
        /// blocks already written stay on the device. A value of another type returns
        /// eErrorInvalidParam without any write.
        /// </summary>
        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult result = null;

            CSectionContentMeasurementA40v3 sectioncontent = value as CSectionContentMeasurementA40v3;
            if (sectioncontent != null)
            {
                // Exactly two registers are written at m_Address, whatever m_Length says.
                var valueToWrite = new ushort[2];
                valueToWrite[0] = GetSuitableValueforEnum(sectioncontent.AvgMaxI);
                valueToWrite[1] = GetSuitableValueforEnum(sectioncontent.AvgMaxPQS);

                // The casts throw if the protocol is not Modbus or the service is not
                // ServiceModBusCfg.
                result = ((ProtocolModBus.ProtocolModBus)protocol).Write(s_dev_name, (ServiceModBusCfg)service, m_Address, valueToWrite);
                if (result != null && result.Success)
                {
                    result = WriteUVF(s_dev_name, service, protocol, sectioncontent);
                    if (result != null && result.Success)
                    { 
                         result = WriteSyncTopsAndPeriod(s_dev_name, service, protocol, sectioncontent);
                    }  
                }
            }
            else
            {
                result = new CmdResult(s_dev_name, service.ServiceName, (int)EServiceError.eErrorInvalidParam);
            }
            return result;
        }

        /// <summary>
        /// Writes the U/V and F periods as seconds into the two registers at 0x023D.
        /// </summary>
        ICmdResult WriteUVF(string s_dev_name, ServiceCfg service, Protocol.Protocol protocol, CSectionContentMeasurementA40v3 sectioncontent)
        {
            ICmdResult result = null;

            if (sectioncontent != null)
            {
                var valueToWrite = new ushort[2];
                valueToWrite[0] = GetSuitableValueforEnum(sectioncontent.AvgMaxUV);
                valueToWrite[1] = GetSuitableValueforEnum(sectioncontent.AvgMaxF);

                result = ((ProtocolModBus.ProtocolModBus)protocol).Write(s_dev_name, (ServiceModBusCfg)service, m_addressUVF, valueToWrite);              // Send request  
            }
            else
            {
                result = new CmdResult(s_dev_name, service.ServiceName, (int)EServiceError.eErrorInvalidParam);
            }
            return result;
        }

        /// <summary>
        /// Writes all six sync registers in one request, in the same order readSynchroTops reads
        /// them.
        /// </summary>
        ICmdResult WriteSyncTopsAndPeriod(string s_dev_name, ServiceCfg service, Protocol.Protocol protocol, CSectionContentMeasurementA40v3 sectioncontent)
        {
            ICmdResult result = null;

            if (sectioncontent != null)
            {
                var valueToWrite = new ushort[6];
                // Flags go out as 1 or 0, the reverse of reading any nonzero value as true.
                valueToWrite[0] = (ushort)(sectioncontent.PowerStoragePplus ? 1 : 0);
                valueToWrite[1] = (ushort)(sectioncontent.PowerStoragePminus ? 1 : 0);
                valueToWrite[2] = (ushort)(sectioncontent.PowerStorageQplus ? 1 : 0);
                valueToWrite[3] = (ushort)(sectioncontent.PowerStorageQminus ? 1 : 0);
                valueToWrite[4] = GetSuitableValueforSyncTop(sectioncontent.MeanPowerSynchronizationSignal);
                // The P10 period is converted with the general seconds mapping, so an out-of-range
                // choice such as Period_2s is sent as 2 even though reading maps 2 to Period_300s.
                valueToWrite[5] = GetSuitableValueforEnum(sectioncontent.SynchronizationPeriodP10);

                result = ((ProtocolModBus.ProtocolModBus)protocol).Write(s_dev_name, (ServiceModBusCfg)service, m_addressSyncTops, valueToWrite);              // Send request
            }
            else
            {
                result = new CmdResult(s_dev_name, service.ServiceName, (int)EServiceError.eErrorInvalidParam);
            }
            return result;
        }
        /// <summary>
        /// Reverse of GetSuitableIntegrationPeriodForValue; for example, Period_900s gives 900. Any
        /// enum value not listed gives 0.
        /// </summary>
        ushort GetSuitableValueforEnum(IntegrationPeriod intprd)
        {
            ushort regval = 0;
            switch (intprd)
            {
                case IntegrationPeriod.Period_2s: regval = 2; break;
                case IntegrationPeriod.Period_10s: regval = 10; break;
                case IntegrationPeriod.Period_300s: regval = 300; break;
                case IntegrationPeriod.Period_480s: regval = 480; break;
                case IntegrationPeriod.Period_600s: regval = 600; break;
                case IntegrationPeriod.Period_900s: regval = 900; break;
                case IntegrationPeriod.Period_1200s: regval = 1200; break;
                case IntegrationPeriod.Period_1800s: regval = 1800; break;
                case IntegrationPeriod.Period_3600s: regval = 3600; break;
            }
            return regval;
        }

        /// <summary>
        /// NotSupported gives 0 and Rising gives 1; any other value, such as one cast straight from
        /// a register, gives 0.
        /// </summary>
        ushort GetSuitableValueforSyncTop(IntegrationTop inttop)
        {
            ushort regval = 0;
            switch (inttop)
            {
                case IntegrationTop.NotSupported: regval = 0; break;
                case IntegrationTop.Rising: regval = 1; break;
            }
            return regval;
        }
    }
}
