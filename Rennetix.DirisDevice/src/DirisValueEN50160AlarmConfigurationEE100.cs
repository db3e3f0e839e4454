/*
 * Narrows the EE100 alarm configuration choices: the available acknowledgement inputs and report
 * outputs come from EE100-specific helpers, and the acknowledgement methods are limited to
 * automatic and manual.
 */
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// Specific EN50160 alarm configuration format for EE100
    /// </summary>
    public class DirisValueEN50160AlarmConfigurationEE100 : DirisValueEN50160AlarmsConfigurationB30
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public DirisValueEN50160AlarmConfigurationEE100(XElement xml_node_param)
            : base(xml_node_param)
        {

        }
        #endregion End of Constructors

        #region Protected Methods
        /// <summary>
        /// 获取可用的警告来源
        /// </summary>
        /// <param name="Cfg"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        protected override IList<EnumValue> GetAvailableInputsForAcknowlegement(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            // Cfg and protocol are ignored, so the list depends on nothing read from the device.
            return GetAvailableInputsForAcknowlegementEE100();
        }


        /// <summary>
        /// 获取可用的输出值
        /// </summary>
        /// <param name="Cfg"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        protected override IList<EnumValue> GetAvailableOutputForReport(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            // As with the inputs, the outputs come from the EE100 helper and nothing is read from
            // the device.
            return GetAvailableOutputForReportEE100();
        }

        /// <summary>
        /// Returns exactly two entries, Automatic then Manual, each with its enum member's integer
        /// as Value.
        /// </summary>
        protected override IList<EnumValue> GetAvailableAcknowlegement()
        {
            // The CAlarmB30 only holds the list while it is built; the object itself is dropped
            // and only its list is returned.
            CAlarmB30 avail_ack_meth = new CAlarmB30();
            avail_ack_meth.AvailableAcknowledgementMethod = new List<EnumValue>();
            // EnumStringId is the AcknowledgementMethodString prefix followed by the enum member
            // name, for example the prefix plus "Automatic".
            avail_ack_meth.AvailableAcknowledgementMethod.Add(new EnumValue() { Value = (int)Acknowledgment.Automatic, EnumStringId = AcknowledgementMethodString + Acknowledgment.Automatic.ToString() });
            avail_ack_meth.AvailableAcknowledgementMethod.Add(new EnumValue() { Value = (int)Acknowledgment.Manual, EnumStringId = AcknowledgementMethodString + Acknowledgment.Manual.ToString() });

            return avail_ack_meth.AvailableAcknowledgementMethod;
        }
        #endregion End of Protected Methods

    }
}
