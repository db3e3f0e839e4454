/*
 * Configures EN50160 alarms for the I45 from the B30 behaviour, replacing the lists of
 * acknowledgement inputs, report outputs and acknowledgement methods.
 */
using Rennetix.Manager;
using Rennetix.Protocol;
using Rennetix.Services;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueEN50160AlarmsConfigurationI45 : DirisValueEN50160AlarmsConfigurationB30
    {
        public DirisValueEN50160AlarmsConfigurationI45(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        #region Overriden

        /// <summary>
        /// Cfg and protocol are ignored. Both this input list and the output list below come from
        /// the fixed EE100 helpers, so they do not vary with the connected device.
        /// </summary>
        protected override IList<EnumValue> GetAvailableInputsForAcknowlegement(Protocol.ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            return GetAvailableInputsForAcknowlegementEE100();
        }

        protected override IList<EnumValue> GetAvailableOutputForReport(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            return GetAvailableOutputForReportEE100();
        }

        /// <summary>
        /// Offers only WriteCommand and DIO, in that order. The CAlarmB30 instance only holds the
        /// list, which is returned while the alarm itself is dropped.
        /// </summary>
        protected override IList<EnumValue> GetAvailableAcknowlegement()
        {
            CAlarmB30 param = new CAlarmB30();

            param.AvailableAcknowledgementMethod = new List<EnumValue>();

            param.AvailableAcknowledgementMethod.Add(new EnumValue() { Value = (int)Acknowledgment.WriteCommand, EnumStringId = AcknowledgementMethodString + Acknowledgment.WriteCommand.ToString() });
            param.AvailableAcknowledgementMethod.Add(new EnumValue() { Value = (int)Acknowledgment.DIO, EnumStringId = AcknowledgementMethodString + Acknowledgment.DIO.ToString() });
            return param.AvailableAcknowledgementMethod;
        }

        #endregion Overriden
    }
}
