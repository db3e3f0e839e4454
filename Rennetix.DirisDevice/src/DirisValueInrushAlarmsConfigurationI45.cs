/*
 * Configures inrush alarms for the I45 from the B30 behaviour. It swaps in the EE100 input and
 * output lists and a three-entry acknowledgement list.
 */
using Rennetix.Manager;
using Rennetix.Protocol;
using Rennetix.Services;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueInrushAlarmsConfigurationI45 : DirisValueInrushAlarmsConfigurationB30
    {
        public DirisValueInrushAlarmsConfigurationI45(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        #region Override

        /// <summary>
        /// Ignores Cfg and protocol and returns the fixed EE100 input list. The output override
        /// below does the same with the EE100 output list.
        /// </summary>
        protected override IList<EnumValue> GetAvailableInputsForAcknowlegement(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            return GetAvailableInputsForAcknowlegementEE100();
        }

        protected override IList<EnumValue> GetAvailableOutputForReport(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            return GetAvailableOutputForReportEE100();
        }

        /// <summary>
        /// Offers WriteCommand, DIO and AutomaticDisappearCondition in that order, each string id
        /// being AcknowledgementMethodString plus the enum name. The temporary CAlarmB30 only
        /// carries the list that is returned.
        /// </summary>
        protected override IList<EnumValue> GetAvailableAcknowlegement()
        {
            CAlarmB30 param = new CAlarmB30();

            param.AvailableAcknowledgementMethod = new List<EnumValue>();

            param.AvailableAcknowledgementMethod.Add(new EnumValue() { Value = (int)Acknowledgment.WriteCommand, EnumStringId = AcknowledgementMethodString + Acknowledgment.WriteCommand.ToString() });
            param.AvailableAcknowledgementMethod.Add(new EnumValue() { Value = (int)Acknowledgment.DIO, EnumStringId = AcknowledgementMethodString + Acknowledgment.DIO.ToString() });
            param.AvailableAcknowledgementMethod.Add(new EnumValue() { Value = (int)Acknowledgment.AutomaticDisappearCondition, EnumStringId = AcknowledgementMethodString + Acknowledgment.AutomaticDisappearCondition.ToString() });

            return param.AvailableAcknowledgementMethod;
        }

        #endregion Override
    }
}
