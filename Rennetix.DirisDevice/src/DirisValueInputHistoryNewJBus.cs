/*
 * Reads the history of one numbered input over the new JBus protocol, with register addresses
 * chosen per input from lists on the XML node. The constructor parses three pipe-separated address
 * lists, one entry per input. ReadServiceForced takes the input from the request parameters, sets
 * R1Area and R2Area from the lists, and checks that input's mode register through
 * CheckTheAvailablityOfThisService before handing off to ReadForced. GetHistoryObject turns each
 * decoded value into a CHistoryInputMeters item, and the subclass supplies the meter value through
 * CreateMeterValue.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System;
using System.Linq;
using System.Xml.Linq;
using log4net;
namespace Rennetix.DirisDevice
{
    public abstract class DirisValueInputHistoryNewJBus : DirisValueHistoryNewJBus
    {
        public const ushort INPUT_HISTORY_DATA_LEN = 122;
        public const string XML_ATTR_ADDRESSR1AREA = "AddressR1Area";
        public const string XML_ATTR_ADDRESSR2AREA = "AddressR2Area";
        public const string XML_ATTR_ADDRESSMODEAREA = "ModeAddress";

        private ushort[] m_R1AreaArray;
        private ushort[] m_R2AreaArray;
        private ushort[] m_ModeAddessArea;
        ILog m_Log = LogManager.GetLogger(typeof(DirisValueInputHistoryNewJBus));

        protected int InputNumber { get; set; }

        /// <summary>
        /// Each attribute is a '|'-separated list indexed by input number minus one, so
        /// AddressR1Area="100|200|300" gives input 2 the address 200. A missing attribute is logged
        /// and leaves that array null. A non-numeric entry makes ushort.Parse throw out of the
        /// constructor.
        /// </summary>
        protected DirisValueInputHistoryNewJBus(XElement xml_node_param):
            base()
        {
            m_serviceValue = new CHistory();
            m_protoValue = new ModBusValueList();
            InputNumber = 1;

            if (xml_node_param != null)
            {
                XAttribute attr;
                attr = xml_node_param.Attribute(XML_ATTR_ADDRESSR1AREA);
                if (attr != null)
                {
                    string[] options = attr.Value.Split(new char[] { '|'});
                    m_R1AreaArray = options.Select(x => ushort.Parse(x)).ToArray();
                }
                else
                {
                     m_Log.Error(string.Format("Error in parameter {0} for service InputHistory", XML_ATTR_ADDRESSR1AREA));
                }

                attr = xml_node_param.Attribute(XML_ATTR_ADDRESSR2AREA);
                if (attr != null)
                {
                    string[] options = attr.Value.Split(new char[] { '|' });
                    m_R2AreaArray = options.Select(x => ushort.Parse(x)).ToArray();
                }
                else
                {
                    m_Log.Error(string.Format("Error in parameter {0} for service InputHistory", XML_ATTR_ADDRESSR2AREA));
                }

                attr = xml_node_param.Attribute(XML_ATTR_ADDRESSMODEAREA);
                if (attr != null)
                {
                    string[] options = attr.Value.Split(new char[] { '|' });
                    m_ModeAddessArea = options.Select(x => ushort.Parse(x)).ToArray();
                }
                else
                {
                     m_Log.Error(string.Format("Error in parameter {0} for service InputHistory", XML_ATTR_ADDRESSMODEAREA));
                }
            }
        }

        private bool CurrentInputAvailable { get; set; }

        /// <summary>
        /// Reads the one mode register of the current InputNumber, and only a value of 1 marks the
        /// input available. The method returns true whatever the read gives, so callers must test
        /// CurrentInputAvailable. InputNumber must already be set when it is called.
        /// </summary>
        public override bool CheckTheAvailablityOfThisService(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            ushort[] rsp = null;
            CurrentInputAvailable = false;

            var protocolModBus = protocol as ProtocolModBus.ProtocolModBus;
            rsp = protocolModBus.ReadOperation(m_ModeAddessArea[InputNumber - 1], 1, null);
            if (rsp != null)
                CurrentInputAvailable = new OneWordModBusValue(rsp[0]).IntValue == 1;

            return true;
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult res = null;

            // The ratios are reset to 1 here instead of being read from the device. InputNumber is
            // reset so that a request whose parameter is not a CInputMeterValuesHistoryParam reads
            // input 1.
            ctRatio = ptRatio = 1;
            InputNumber = 1;
            GetHistoryParameters(param);
            // With AddressR1Area="100|200", an input number of 0 or 3 is rejected with code -1
            // before either array is indexed.
            if ((InputNumber < 1) || (InputNumber > m_R1AreaArray.Length))
                return new CmdResult(s_dev_name, Cfg.ServiceName, -1,
                    string.Format("Invalid input number " + InputNumber.ToString()));
            R1Area = m_R1AreaArray[InputNumber - 1];
            R2Area = m_R2AreaArray[InputNumber - 1];

            // The availability call refreshes CurrentInputAvailable for the input chosen above, so
            // it has to come after InputNumber is set.
            if (CheckTheAvailablityOfThisService(Cfg, Protocol) && CurrentInputAvailable)
            {
                if ((InputNumber >= 1) && (InputNumber <= m_R1AreaArray.Length))
                {
                    var protocolModBus = Protocol as ProtocolModBus.ProtocolModBus;
                    res = ReadForced(s_dev_name, Cfg, protocolModBus, InputNumber);
                }
                else
                {
                    res = new CmdResult(s_dev_name, Cfg.ServiceName, -1,
                        string.Format("Invalid input number " + InputNumber.ToString()));
                }
            }
            else
                res = new CmdResult(s_dev_name, Cfg.ServiceName, -1,
                    string.Format("Device is not in good configuration, Input {0} is not configured for Energy", InputNumber),
                    ServiceValue);

            return res;
        }

        public override void GetHistoryParameters(object histParam)
        {
            // Base parameters are applied first. Only a CInputMeterValuesHistoryParam overrides
            // InputNumber; any other type leaves it unchanged.
            base.GetHistoryParameters(histParam);

            CInputMeterValuesHistoryParam param = histParam as CInputMeterValuesHistoryParam;
            if (param != null)
            {
                this.InputNumber = param.InputNumber;
            }
        }
        
        public override IHistoryItem GetHistoryObject(double powerValue, ushort completePeriod, DateTime dateTimeValue, int typeInformation)
        {
            CHistoryInputMeters histElement = new CHistoryInputMeters();
            histElement.HistoryDateTime = dateTimeValue;
            // A completePeriod of 0 marks a complete period, and any other value marks it
            // incomplete.
            histElement.IsCompletePeriod = (completePeriod == 0);
            UNIT_TYPE unitType;
            try
            {
                // The device-side unit code is cast and converted. If the conversion throws, the
                // failure is logged and the item still gets a value with UNIT_TYPE.NONE.
                unitType = ((UNIT_TYPE_DEVICE_SIDE)typeInformation).ConvertToUnitType();
            }
            catch (Exception ex)
            {
                unitType = UNIT_TYPE.NONE;
                m_Log.ErrorFormat("Problem in the  UNIT_TYPE_DEVICE_SIDE conversion to UNIT_TYPE! Value of UNIT_TYPE_DEVICE_SIDE = {0}. Exception: {1}", typeInformation, ex.Message);
            }
            histElement.MeterValue = CreateMeterValue(powerValue, unitType);

            return histElement;
        }

        protected abstract IMeterValue CreateMeterValue(double meterValue, UNIT_TYPE unitType);
    }
}
