/*
 * Reads a power history over the new JBus protocol from two register areas configured on the XML
 * node. ReadServiceForced first reads the CT/PT block and derives the ratios from it, then runs
 * ReadForced. Each decoded value becomes a CHistoryPower whose power object comes from the
 * subclass through CreatePowerValue.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public abstract class DirisValuePowerHistoryNewJBus: DirisValueHistoryNewJBus
    {
        public const string XML_ATTR_ADDRESSR1AREA = "AddressR1Area";
        public const string XML_ATTR_ADDRESSR2AREA = "AddressR2Area";

        private ushort m_R1Area;
        private ushort m_R2Area;

        protected DirisValuePowerHistoryNewJBus(XElement xml_node_param):
            base()
        {
            m_serviceValue = new CHistory();
            m_protoValue = new ModBusValueList();

            if (xml_node_param != null)
            {
                XAttribute attr;
                attr = xml_node_param.Attribute(XML_ATTR_ADDRESSR1AREA);
                if (attr != null)
                {
                    // A missing or unparsable attribute leaves the area at 0, because TryParse
                    // writes 0 on failure; the same holds for the R2 area below.
                    ushort.TryParse(attr.Value, out m_R1Area);
                }

                attr = xml_node_param.Attribute(XML_ATTR_ADDRESSR2AREA);
                if (attr != null)
                {
                    ushort.TryParse(attr.Value, out m_R2Area);
                }
            }

            R1Area = m_R1Area;    
            R2Area = m_R2Area;
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            // Request parameters are applied before the CT/PT read. If that read fails, the result
            // is code -4 and no history read is attempted.
            GetHistoryParameters(param);

            ICmdResult res = null;
            ushort[] CTPT = null;

            ProtocolModBus.ProtocolModBus protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;

            // Nine registers are read in one request. ReadForced runs only after GetCTPTRatio has
            // set the ratios from them.
            CTPT = protocolModBus.ReadOperation(57345, 9); //get CTPT
            if (CTPT != null)
            {
                GetCTPTRatio(CTPT);
                res = ReadForced(s_dev_name, Cfg, protocolModBus);
            }
            else
            {
                res = new CmdResult(s_dev_name, Cfg.ServiceName, -4,
                    string.Format("Unable to read the data"));
            }
            return res;
        }
        
        public override IHistoryItem GetHistoryObject(double powerValue, ushort completePeriod, DateTime dateTimeValue, int typeInformation)
        {
            CHistoryPower histElement = new CHistoryPower();
            histElement.HistoryDateTime = dateTimeValue;
            // A completePeriod of 0 means the period is complete.
            histElement.IsCompletePeriod =  (completePeriod == 0);
            histElement.Power = CreatePowerValue(powerValue);

            return histElement;
        }

        protected abstract IPower CreatePowerValue(double powerValue);
    }
}
