/*
 * Adapts the B30 system-alarm configuration to this device. It uses its own protocol and service
 * value instances and narrows each list of choices shown for alarm type, acknowledgement method,
 * acknowledgement inputs and report outputs. The two I/O lists ignore the configuration and the
 * protocol and return the fixed EE100 sets from the base class.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    /// <summary>
    /// 系统报警配置
    /// </summary>
    public class DirisValueSystemAlarmsConfigurationUHead : DirisValueSystemAlarmsConfigurationB30
    {
  

        #region construct

        public DirisValueSystemAlarmsConfigurationUHead(XElement xml_node_param)
            : base(xml_node_param)
        {
            // These run after the base constructor, so they replace any instances it set.
            m_protoValue = new ModBusValueList();
            m_serviceValue = new CSectionContentAlarmsB30();
        }
    
        #endregion

        /// <summary>
        /// 获取可用的系统报警类型
        /// </summary>
        /// <returns></returns>
        protected override IList<EnumValue> GetAvailableSystemAlarmTypes()
        {
            // Only Disable and AutoDetectA are offered. Each string ID is SystemAlarmTypeStr
            // followed by the enum name.
            List<EnumValue> lst = new List<EnumValue>();
            lst.Add(new EnumValue() { Value = (int)SystemAlarmType.Disable, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.Disable.ToString() });
            lst.Add(new EnumValue() { Value = (int)SystemAlarmType.AutoDetectA, EnumStringId = SystemAlarmTypeStr + SystemAlarmType.AutoDetectA.ToString() });
            return lst;
        }


        /// <summary>
        /// 取得应答类型
        /// </summary>
        /// <returns></returns>
        protected override IList<EnumValue> GetAvailableAcknowlegementMethod()
        {
            List<EnumValue> lst = new List<EnumValue>();
            // Only the kWh/kVarh and MWh acknowledgement types are offered, built with the same
            // prefix-plus-enum-name scheme.
            lst.Add(new EnumValue() { Value = (int)Acknowledgment.TypeKHW_KVarh, EnumStringId = DirisValueSystemAlarmsConfigurationB30.AcknowledgementMethodString + Acknowledgment.TypeKHW_KVarh.ToString() });
            lst.Add(new EnumValue() { Value = (int)Acknowledgment.TypeMWh, EnumStringId = DirisValueSystemAlarmsConfigurationB30.AcknowledgementMethodString + Acknowledgment.TypeMWh.ToString() });
            return lst;
        }

        /// <summary>
        /// 取得IOport.U15 audible
        /// </summary>
        /// <param name="Cfg"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        protected override IList<EnumValue> GetAvailableInputsForAcknowlegement(ServiceCfg Cfg, Rennetix.Protocol.Protocol protocol)
        {
            // The list does not depend on Cfg or protocol; it always delegates to the EE100 set.
            return GetAvailableInputsForAcknowlegementEE100();
        }

        /// <summary>
        /// 取得Output.U14
        /// </summary>
        /// <param name="Cfg"></param>
        /// <param name="protocol"></param>
        /// <returns></returns>
        protected override IList<EnumValue> GetAvailableOutputForReport(ServiceCfg Cfg, Rennetix.Protocol.Protocol protocol)
        {
            // Same approach as the inputs: a fixed EE100 output list, regardless of device
            // configuration.
            return GetAvailableOutputForReportEE100();
        }


    }
}
