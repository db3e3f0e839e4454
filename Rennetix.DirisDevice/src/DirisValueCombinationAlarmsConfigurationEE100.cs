/*
 * Adapts the B30 combination alarm configuration to the EE100. Alarms are created as
 * CCombinationAlarmEE100, acknowledgement inputs and report outputs come from the fixed EE100
 * lists, and the alarm types offered depend on the device's Jbus version.
 */
using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.Services;
using System.Collections.Generic;
using Rennetix.ProtocolModBus;

using Rennetix.Device;
using Rennetix.Manager;

namespace Rennetix.DirisDevice
{
    public class DirisValueCombinationAlarmsConfigurationEE100 : DirisValueCombinationAlarmsConfigurationB30
    {     
       

        #region Constructors
        public DirisValueCombinationAlarmsConfigurationEE100(XElement xml_node_param)
            : base(xml_node_param)
        {
           
        }
        #endregion

        #region Override
       
        protected override CCombinationAlarmB30 GetCombinationAlarmInstance()
        {
            return new CCombinationAlarmEE100();
        }


        protected override IList<EnumValue> GetAvailableInputsForAcknowlegement(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            return GetAvailableInputsForAcknowlegementEE100();
        }
        protected override IList<EnumValue> GetAvailableOutputForReport(ServiceCfg Cfg, Protocol.Protocol protocol)
        {

            return GetAvailableOutputForReportEE100();

        }

        /// <summary>
        /// NONE and PRESET are always offered, and LOGICOR is added only when
        /// m_ExtendedAlarmTypeJbusVersion is non-zero and the device version reaches it. With a
        /// threshold of 1.5, version 1.4 gives two entries, while 1.5 or 1.6 gives three.
        /// </summary>
        protected override IList<EnumValue> GetAlarmTypes(double jbusVersion)
        {

            IList<EnumValue> availableAlarmType = new List<EnumValue>();
            // NONE
            availableAlarmType.Add(new EnumValue() { Value = (ushort)Rennetix.Services.AlarmType.NONE, EnumStringId = AlarmTypeString + Services.AlarmType.NONE.ToString() });

            //PRESET
            availableAlarmType.Add(new EnumValue() { Value = (ushort)Rennetix.Services.AlarmType.PRESET, EnumStringId = AlarmTypeString + Services.AlarmType.PRESET.ToString() });
            // A zero threshold turns the LOGICOR check off entirely, so an unset value never adds
            // it.
            if (m_ExtendedAlarmTypeJbusVersion != 0)
            {
                if (jbusVersion >= m_ExtendedAlarmTypeJbusVersion)
                {
                    //LOGICOR
                    availableAlarmType.Add(new EnumValue() { Value = (ushort)Rennetix.Services.AlarmType.LOGICOR, EnumStringId = AlarmTypeString + Services.AlarmType.LOGICOR.ToString() });
                }
            }
            return availableAlarmType;
        }
        #endregion
    }

}
