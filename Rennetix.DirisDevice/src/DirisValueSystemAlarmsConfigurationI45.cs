/*
 * Configures system alarms for the I45 from the IHead version, with its own protocol and service
 * value objects and a three-entry list of acknowledgement methods.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueSystemAlarmsConfigurationI45 : DirisValueSystemAlarmsConfigurationIHead
    {
        public DirisValueSystemAlarmsConfigurationI45(XElement xml_node_param)
            : base(xml_node_param)
        {
            // Assigned after the base constructor, replacing whatever it set, so this section's
            // content is a CSectionContentAlarmsB30.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentAlarmsB30();
        }

        /// <summary>
        /// Returns WriteCommand, DIO and AutomaticDisappearCondition in that order, each identified
        /// by AcknowledgementMethodString plus the enum name.
        /// </summary>
        protected override IList<EnumValue> GetAvailableAcknowlegementMethod()
        {
            IList<EnumValue> item = new List<EnumValue>();
            item.Add(new EnumValue() { Value = (int)Acknowledgment.WriteCommand, EnumStringId = AcknowledgementMethodString + Acknowledgment.WriteCommand.ToString() });
            item.Add(new EnumValue() { Value = (int)Acknowledgment.DIO, EnumStringId = AcknowledgementMethodString + Acknowledgment.DIO.ToString() });
            item.Add(new EnumValue() { Value = (int)Acknowledgment.AutomaticDisappearCondition, EnumStringId = AcknowledgementMethodString + Acknowledgment.AutomaticDisappearCondition.ToString() });

            return item;
        }
    }
}
