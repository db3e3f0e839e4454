/*
 * Reads and writes two averaging-period settings of the device over Modbus, converting between raw
 * register codes and IntegrationPeriod values. The constructor installs the Modbus value list and
 * the section content object. ReadServiceForced fills that object from the first two registers at
 * m_Address, and WriteServiceForced writes two registers back to the same address from a content
 * object supplied by the caller. The two private converters are inverses for every listed code, so
 * a listed value that is read and then written unchanged produces the same register code.
 */
using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Protocol;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueMeasurementConfigurationA20v3 : DirisValueDirisMeterA20v3Configuration 
    {
        public DirisValueMeasurementConfigurationA20v3(XElement xml_node_param)
            : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentMeasurementA20v3();
        }

        /// <summary>
        /// Does nothing here; the section content is filled only by ReadServiceForced.
        /// </summary>
        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult rslt;
            ushort[] values;
            ProtocolModBus.ProtocolModBus protoMdbs = Protocol as ProtocolModBus.ProtocolModBus;
            CSectionContentMeasurementA20v3 valuesect = (m_serviceValue as CSectionContentMeasurementA20v3);

            // Only values[0] and values[1] are used, so m_Length must be at least 2 for a
            // successful read.
            values = protoMdbs.ReadOperation(m_Address, m_Length);

            if (values != null)
            {
                valuesect.AvgMaxI = GetSuitableIntegrationPeriodForValue(values[0]);
                valuesect.AvgMaxPQS = GetSuitableIntegrationPeriodForValue(values[1]);
                rslt = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
            }
            else
            {
                // A failed read leaves the previous AvgMaxI and AvgMaxPQS in the section content
                // untouched.
                rslt = new CmdResult(s_dev_name, Cfg.ServiceName, CmdResult.ECommandResult.CR_EXEC_FAILED, string.Format("Unable to read the data"));
            }

            return rslt;
        }

        private IntegrationPeriod GetSuitableIntegrationPeriodForValue(ushort regval)
        {
            // Unknown codes fall back to _15MIN, the same result as code 2; code 15 maps to the
            // separate _15MIN_1, so it is written back as 15 and not as 2. Example: a register
            // holding 7 reads as _15MIN and would be written back as 2.
            IntegrationPeriod retVal = IntegrationPeriod._15MIN;

            switch (regval)
            {
                case 2:
                    retVal = IntegrationPeriod._15MIN;
                    break;
                case 5:
                    retVal = IntegrationPeriod._5MIN;
                    break;
                case 8:
                    retVal = IntegrationPeriod._8MIN;
                    break;
                case 10:
                    retVal = IntegrationPeriod._10MIN;
                    break;
                case 15:
                    retVal = IntegrationPeriod._15MIN_1;
                    break;
                case 20:
                    retVal = IntegrationPeriod._20MIN;
                    break;
                case 30:
                    retVal = IntegrationPeriod._30MIN;
                    break;
                case 60:
                    retVal = IntegrationPeriod._60MIN;
                    break;
            }

            return retVal;
        }

        public override ICmdResult WriteServiceForced(string s_dev_name, ServiceCfg service,
                                                       CValue value, Protocol.Protocol protocol)
        {
            ICmdResult rslt = null;
            ushort[] values;
            ProtocolModBus.ProtocolModBus protoMdbs = protocol as ProtocolModBus.ProtocolModBus;
            ServiceModBusCfg protoService = service as ServiceModBusCfg;
            CSectionContentMeasurementA20v3 sectioncontent = value as CSectionContentMeasurementA20v3;

            if (sectioncontent != null)
            {
                // Register order must match the read: AvgMaxI first, then AvgMaxPQS, written from
                // m_Address onward.
                values = new ushort[2];

                values[0] = GetSuitableValueforEnum(sectioncontent.AvgMaxI);
                values[1] = GetSuitableValueforEnum(sectioncontent.AvgMaxPQS);

                rslt = protoMdbs.Write(s_dev_name, protoService, m_Address, values);
            }
            else
            {
                // Returned when the value is not this section's content type; nothing is written.
                rslt = new CmdResult(s_dev_name, protoService.ServiceName, CmdResult.ECommandResult.CR_COMMAND_INCOMPATIBLE);
            }

            return rslt;
        }

        private ushort GetSuitableValueforEnum(IntegrationPeriod intprd)
        {
            // An enum value not listed below is written as 0.
            ushort retVal = 0;
            switch (intprd)
            {
                case IntegrationPeriod._15MIN:
                    retVal = 2;
                    break;
                case IntegrationPeriod._5MIN:
                    retVal = 5;
                    break;
                case IntegrationPeriod._8MIN:
                    retVal = 8;
                    break;
                case IntegrationPeriod._10MIN:
                    retVal = 10;
                    break;
                case IntegrationPeriod._15MIN_1:
                    retVal = 15;
                    break;
                case IntegrationPeriod._20MIN:
                    retVal = 20;
                    break;
                case IntegrationPeriod._30MIN:
                    retVal = 30;
                    break;
                case IntegrationPeriod._60MIN:
                    retVal = 60;
                    break;
            }

            return retVal;
        }
    }
}
