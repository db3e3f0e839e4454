/*
 * System alarms configuration for the IHead, narrowing the B30 choices to fixed lists. It offers
 * four alarm types and only the NONE and MANUAL acknowledgement methods. The acknowledgement
 * inputs and report outputs are taken from the EE100 helpers. The constructor replaces the base
 * value holders with a register-list protocol value and a B30 alarms service value.
 */
using System.Collections.Generic;
using Rennetix.Protocol;
using System.Xml.Linq;
using Rennetix.ProtocolModBus;
using Rennetix.Services;
using System.Xml.Schema;
using Rennetix.Driver;
using Rennetix.Device;
using Rennetix.DCSDataAccessLayer;

namespace Rennetix.DirisDevice
{
    public class DirisValueSystemAlarmsConfigurationIHead : DirisValueSystemAlarmsConfigurationB30
    {
        public DirisValueSystemAlarmsConfigurationIHead(XElement xml_node_param) : base(xml_node_param)
        {
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentAlarmsB30();
        }
        /// <summary>
        /// Each entry's Value is the enum's integer, and its string id is SystemAlarmTypeStr plus
        /// the enum name. The entries are NONE, the generic output alarm and the two threshold
        /// outputs, in that order.
        /// </summary>
        protected override IList<EnumValue> GetAvailableSystemAlarmTypes()
        {
            List<EnumValue> systemAlarmTypeList = new List<EnumValue>();
            systemAlarmTypeList.Add(new EnumValue { Value = (int)SystemAlarmType.NONE, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.NONE.ToString() });            
            systemAlarmTypeList.Add(new EnumValue { Value = (int)SystemAlarmType.OUTPUT_GENERIC_ALARM, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.OUTPUT_GENERIC_ALARM.ToString() });
            systemAlarmTypeList.Add(new EnumValue { Value = (int)SystemAlarmType.OUTPUT_TH_EMPIRIC, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.OUTPUT_TH_EMPIRIC.ToString() });
            systemAlarmTypeList.Add(new EnumValue { Value = (int)SystemAlarmType.OUTPUT_TH_REAL, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.OUTPUT_TH_REAL.ToString() });
            return systemAlarmTypeList;
        }
        /// <summary>
        /// Only NONE and MANUAL are offered. Each id is AcknowledgementMethodString followed by the
        /// enum name.
        /// </summary>
        protected override IList<EnumValue> GetAvailableAcknowlegementMethod()
        {            
            List<EnumValue> availableAcknowlegementMethod = new List<EnumValue>();
            availableAcknowlegementMethod.Add(new EnumValue { Value = (int)Acknowledgment.NONE, EnumStringId = AcknowledgementMethodString + Services.Acknowledgment.NONE.ToString() });
            availableAcknowlegementMethod.Add(new EnumValue { Value = (int)Acknowledgment.MANUAL, EnumStringId = AcknowledgementMethodString + Services.Acknowledgment.MANUAL.ToString() });
            return availableAcknowlegementMethod;
        }
        /// <summary>
        /// Uses the same EE100 helper as the logical alarms class; Cfg and protocol are not passed
        /// on.
        /// </summary>
        protected override IList<EnumValue> GetAvailableInputsForAcknowlegement(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            return GetAvailableInputsForAcknowlegementEE100();
        }
        /// <summary>
        /// Report outputs also come from the EE100 helper, independent of the given configuration
        /// and protocol.
        /// </summary>
        protected override IList<EnumValue> GetAvailableOutputForReport(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            return GetAvailableOutputForReportEE100();
        }
    }
}
