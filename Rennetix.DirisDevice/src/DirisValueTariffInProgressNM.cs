using System;
using Rennetix.Device;
using Rennetix.Protocol;
using System.Xml.Linq;
using Rennetix.Services;
using Rennetix.ProtocolModBus;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// The tariff in progress type
    /// </summary>
    public class DirisValueTariffInProgressNM : DirisValueTariffInProgress
    {
        /// <summary>
        /// The XML attribuite value for Address
        /// </summary>
        public const string XML_ATTR_TARIFF_ADDRESS = "TariffInProgressWrite";
        /// <summary>
        /// The XML attribuite value for Length
        /// </summary>
        public const string XML_ATTR_TARIFF_LEN = "LenTariffInProgressWrite";
        /// <summary>
        /// The Deviec Address for Tariff progress register
        /// </summary>
        protected ushort m_TariffProgress_Address = 0;
        /// <summary>
        /// The Device Length for Tariff progress register
        /// </summary>
        protected ushort m_TariffProgress_Len = 0;
        #region CONSTRUCTOR

        /// <summary>
        /// The class constructor
        /// </summary>
        /// <param name="xml_node_param"></param>
        public DirisValueTariffInProgressNM(System.Xml.Linq.XElement xml_node_param) : base(xml_node_param)
        {

            // A missing or invalid attribute leaves address and length at 0.
            if (xml_node_param != null)
            {
                XAttribute attr = xml_node_param.Attribute(XML_ATTR_TARIFF_ADDRESS);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_TariffProgress_Address))
                    {
                    }
                }
                else
                {
                }
                attr = xml_node_param.Attribute(XML_ATTR_TARIFF_LEN);
                if (attr != null)
                {
                    if (!UInt16.TryParse(attr.Value, out m_TariffProgress_Len))
                    {
                    }
                }
                else
                {
                }
            }
            else
            { }
            m_protoValue = new ModBusValue();
            m_serviceValue = new CTariffInProgress();
        }
        #endregion
        /// <summary>
        /// This function will return the tariff number from the register value
        /// </summary>
        /// <param name="currentTariffValue"></param>
        protected override int ReteriveValue(ushort currentTariffValue)
        {
            // The register holds the tariff zero-based and the service shows it one-based, e.g. a
            // raw 0 is tariff 1.
            return currentTariffValue + 1;
        }
        /// <summary>
        /// This will overriding the WriteServiceForced method of Base class
        /// this class and performing write operation of local values to the protocol.
        /// </summary>
        /// <param name="s_dev_name"></param>
        /// <param name="service"></param>
        /// <param name="value"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public override ICmdResult WriteServiceForced(string s_dev_name,
        ServiceCfg service, CValue value, Protocol.Protocol protocol)
        {
            ICmdResult res = null;
            ushort[] buf = new ushort[1];

            ProtocolModBus.ProtocolModBus protocol_c = (ProtocolModBus.ProtocolModBus)protocol;
            ServiceModBusCfg service_c = (ServiceModBusCfg)service;
            CTariffInProgress cvalue = (CTariffInProgress)value;

            if (cvalue != null)
            {
                // The tariff is written only after the unlock succeeded.
                res = DirisValueCommonUtilityFunctions.UnlockRegister(s_dev_name, service, cvalue, protocol);
                if (res != null && res.Success)
                {
                    // Converts back to zero-based; a tariff number of 0 wraps to 65535 in the
                    // ushort.
                    buf[0] = (ushort)(cvalue.CurrentTariffNumber - 1);
                    // The write uses the dedicated TariffInProgressWrite address, not the read
                    // address.
                    res = protocol_c.Write(s_dev_name,
                        (ServiceModBusCfg)service, m_TariffProgress_Address, buf);
                }
                else
                {
                    res = new CmdResult(s_dev_name, service.ServiceName, -2);
                }
                if ((res != null) && (res.Success))
                {
                    res = DirisValueCommonUtilityFunctions.SaveRegister(s_dev_name, service, value, protocol);
                }
                else
                {
                    res = new CmdResult(s_dev_name, service.ServiceName, -2);
                }
                // OK only when the save succeeded; a failed unlock, write or save is returned as
                // the failure.
                if ((res != null) && (res.Success))
                {
                    res = new CmdResultOK(s_dev_name, service.ServiceName, value);
                }
            }
            else
            {
                res = new CmdResult(s_dev_name, service.ServiceName, -2);
            }
            return res;
        }
    }
}
