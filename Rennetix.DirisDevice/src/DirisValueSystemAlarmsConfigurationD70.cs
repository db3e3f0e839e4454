/*
 * Narrows the D70 system alarm configuration inherited from B30 to eight alarm types and two
 * acknowledgement methods. Each choice is an EnumValue whose string id is a prefix from the base
 * followed by the enum name. The input choices for acknowledgement and the output choices for
 * report come from the base's EE100 lists, whatever configuration and protocol are passed.
 */
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueSystemAlarmsConfigurationD70 : DirisValueSystemAlarmsConfigurationB30
    {
        public DirisValueSystemAlarmsConfigurationD70(XElement xml_node_param)
            : base(xml_node_param)
        {
        }


        #region Protected Methods

        /// <summary>
        /// Each call builds a new list in insertion order. Value is the enum's integer, so the enum
        /// definition decides the number stored for each type.
        /// </summary>
        protected override IList<EnumValue> GetAvailableSystemAlarmTypes()
        {
            List<EnumValue> alarmTypes = new List<EnumValue>();
            alarmTypes.Add(new EnumValue() { Value = (int)SystemAlarmType.VOLTAGE_UNBALANCE, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.VOLTAGE_UNBALANCE.ToString() });
            alarmTypes.Add(new EnumValue() { Value = (int)SystemAlarmType.KWHOUR_COUNTER_OUTRANGE, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.KWHOUR_COUNTER_OUTRANGE.ToString() });
            alarmTypes.Add(new EnumValue() { Value = (int)SystemAlarmType.CUMULATED_AMPHOUR_OUTRANGE, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.CUMULATED_AMPHOUR_OUTRANGE.ToString() });
            alarmTypes.Add(new EnumValue() { Value = (int)SystemAlarmType.CUMULATED_KVAHOUR_OUTRANGE, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.CUMULATED_KVAHOUR_OUTRANGE.ToString() });
            alarmTypes.Add(new EnumValue() { Value = (int)SystemAlarmType.CUMULATED_KVARHOUR_OUTRANGE, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.CUMULATED_KVARHOUR_OUTRANGE.ToString() });
            alarmTypes.Add(new EnumValue() { Value = (int)SystemAlarmType.CUMULATED_KWHOUR_OUTRANGE, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.CUMULATED_KWHOUR_OUTRANGE.ToString() });
            alarmTypes.Add(new EnumValue() { Value = (int)SystemAlarmType.CURRENT_IMAX_OUTRANGE, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.CURRENT_IMAX_OUTRANGE.ToString() });
            alarmTypes.Add(new EnumValue() { Value = (int)SystemAlarmType.THD_I_MAX_OUTRANGE, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.THD_I_MAX_OUTRANGE.ToString() });
            return alarmTypes;
        }

        /// <summary>
        /// Only RESET and ACKNOWLEDGE are offered, with ids built from AcknowledgementMethodString
        /// the same way as the alarm types.
        /// </summary>
        protected override IList<EnumValue> GetAvailableAcknowlegementMethod()
        {
            List<EnumValue> availableMethods = new List<EnumValue>
            {
                new EnumValue() { Value = (int)Acknowledgment.RESET, EnumStringId = AcknowledgementMethodString + Acknowledgment.RESET.ToString() },
                new EnumValue() { Value = (int)Acknowledgment.ACKNOWLEDGE, EnumStringId = AcknowledgementMethodString + Acknowledgment.ACKNOWLEDGE.ToString() },
            };
            return availableMethods;
        }

        /// <summary>
        /// Returns the base's EE100 input list without using Cfg or protocol.
        /// </summary>
        protected override IList<EnumValue> GetAvailableInputsForAcknowlegement(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            return GetAvailableInputsForAcknowlegementEE100();
        }

        /// <summary>
        /// Returns the base's EE100 output list without using Cfg or protocol.
        /// </summary>
        protected override IList<EnumValue> GetAvailableOutputForReport(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            return GetAvailableOutputForReportEE100();
        }
        #endregion Protected Methods
    }
}
