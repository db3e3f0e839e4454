/*
 * Configures and starts a power-history read. The constructor reads the network-information
 * address and length and the command, header and data area addresses from XML, then copies the
 * area addresses into the properties that ReadForced uses. ReadServiceForced sets the window and
 * load through GetHistoryParameters, checks that the network-information block can be read, and
 * then runs ReadForced. GetHistoryObject wraps each decoded value in a CHistoryPower, whose power
 * object comes from the subclass through CreatePowerValue.
 */
using System;
using System.Xml.Linq;
using Ixvetia.Framework.Extension;
using Rennetix.Protocol;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// 
    /// </summary>
    public abstract class DirisValuePowerHistoryPMD : DirisValueHistoryPMD
    {
        #region Const
        public const string XML_ATTR_ADDRESSCOMMANDAREA = "AddressCommandArea";
        public const string XML_ATTR_ADDRESSHEADERAREA = "AddressHeaderArea";
        public const string XML_ATTR_ADDRESSDATAAREA = "AddressDataArea";
        public const string XML_ATTR_NETWORK_CNX_ADDRESS = "AddressNetworkCnx";
        public const string XML_ATTR_NETWORK_CNX_LENGTH = "NetworkCnxLength";
        #endregion
        private ushort m_CommandArea;
        private ushort m_HeaderArea;
        private ushort m_DataArea;

        #region Methods

        /// <summary>
        /// 
        /// </summary>
        /// <param name="powerValue"></param>
        /// <returns></returns>
        protected abstract IPower CreatePowerValue(double powerValue);

        #endregion
        /// <summary>
        /// NETWORK_INFO_PTR and NETWORK_INFO_LEN apply only when the attribute is absent. A present
        /// but unparsable value becomes 0 through TryParse.
        /// </summary>
        private ushort _networkAddress = NETWORK_INFO_PTR;
        private ushort _networkCnxLength = NETWORK_INFO_LEN;

        #region Constructors

        /// <summary>
        /// 
        /// </summary>
        /// <param name="xml_node_param"></param>
        protected DirisValuePowerHistoryPMD(XElement xml_node_param)
        {
            // ReadForced in the base class casts this service value to CHistory, so it must be set
            // here.
            m_serviceValue = new CHistory();            
            m_protoValue = new ProtocolModBus.ModBusValueList();

            if (xml_node_param != null)
            {
                var xAttr = xml_node_param.Attribute(XML_ATTR_NETWORK_CNX_ADDRESS);

                if (xAttr != null)
                {
                    ushort.TryParse(xAttr.Value, out _networkAddress);
                }

                xAttr = xml_node_param.Attribute(XML_ATTR_NETWORK_CNX_LENGTH);

                if (xAttr != null)
                {
                    ushort.TryParse(xAttr.Value, out _networkCnxLength);
                }

                xAttr = xml_node_param.Attribute(XML_ATTR_ADDRESSCOMMANDAREA);
                // A missing attribute passes null to TryParse, which fails and leaves the area
                // address at 0.
                ushort.TryParse(xAttr?.Value, out this.m_CommandArea);
                xAttr = xml_node_param.Attribute(XML_ATTR_ADDRESSHEADERAREA);
                ushort.TryParse(xAttr?.Value, out this.m_HeaderArea);
                xAttr = xml_node_param.Attribute(XML_ATTR_ADDRESSDATAAREA);
                ushort.TryParse(xAttr?.Value, out this.m_DataArea);
            }
            else
            {
                _logger.Error("No parameter found for this service");
            }

            // The base-class properties, not these fields, are what ReadForced reads.
            this.CommandArea = this.m_CommandArea;
            this.HeaderArea = this.m_HeaderArea;
            this.DataArea = this.m_DataArea;
        }
        #endregion

        #region Public Method

        /// <summary>
        /// 
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public override ICmdResult ReadServiceForced(String s_dev_name, Object param)
        {
            // Must run before ReadForced because it sets the time window and load number used for
            // the command and for record filtering.
            this.GetHistoryParameters(param);

            ICmdResult ret;
            ushort[] responseOpMode;
            var refMB = this.Protocol as Rennetix.ProtocolModBus.ProtocolModBus;
            // The block's content is not used. A failed read returns error code -4 without reading
            // any history.
            responseOpMode = refMB.ReadOperation(this._networkAddress, this._networkCnxLength);
            if (responseOpMode != null)
            {
                ret = this.ReadForced(s_dev_name, this.Cfg, refMB);
            }
            else
                ret = new CmdResult(s_dev_name, this.Cfg.ServiceName, -4, "Unable to read the data");
            
            return ret;
        }

        public override IHistoryItem GetHistoryObject(double powerValue, ushort completePeriod, DateTime dateTimeValue)
        {
            var powerValues = new CHistoryPower();
            powerValues.HistoryDateTime = dateTimeValue;
            // Codes 0x00 and 0x02 count as a complete period; any other code, such as 0x01, does
            // not.
            powerValues.IsCompletePeriod = completePeriod == 0x00 || completePeriod == 0x02;
            powerValues.Power = CreatePowerValue(powerValue);

            return powerValues;
        }
        #endregion

        private log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(DirisValuePowerHistoryPMD));
    }
}
