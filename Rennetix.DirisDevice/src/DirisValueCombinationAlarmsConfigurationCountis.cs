namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;
    using Rennetix.Services;
    using System.Collections.Generic;
    using System.Xml.Linq;

    /// <summary>
    /// Countis specific implementation for combination alarm
    /// </summary>
    public class DirisValueCombinationAlarmsConfigurationCountis : DirisValueCombinationAlarmsConfigurationB30
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="xml_node_param">configuration xml node</param>
        public DirisValueCombinationAlarmsConfigurationCountis(XElement xml_node_param) : base(xml_node_param)
        {
        }

        /// <summary>
        /// Return the alarm instance to be created
        /// </summary>
        /// <returns>instance of cminationalarm</returns>
        protected override CCombinationAlarmB30 GetCombinationAlarmInstance()
        {
            // Countis devices create the EE100 alarm type while keeping the B30 configuration
            // logic.
            return new CCombinationAlarmEE100();
        }
        /// <summary>
        /// Return the available inputs for acknowlegement
        /// </summary>
        /// <returns>countis enum list</returns>
        protected override IList<EnumValue> GetAvailableInputsForAcknowlegement(ServiceCfg Cfg, Protocol protocol)
        {
            // Acknowledgement inputs come from the EE100 list, not from the device configuration
            // or protocol.
            return GetAvailableInputsForAcknowlegementEE100();
        }
        /// <summary>
        /// Return the available report output options
        /// </summary>
        /// <returns>countis enum list</returns>
        protected override IList<EnumValue> GetAvailableOutputForReport(ServiceCfg Cfg, Protocol protocol)
        {
            // The report outputs also come from the EE100 list, whatever the configuration.
            return GetAvailableOutputForReportEE100();
        }
        /// <summary>
        /// Return the alarm types for the device instance
        /// </summary>
        /// <returns>countis enum list</returns>
        protected override IList<EnumValue> GetAlarmTypes(double jbusVersion)
        {
            IList<EnumValue> enumValue = new List<EnumValue>();
            enumValue.Add(new EnumValue() { Value = (int)AlarmType.Standard, EnumStringId = AlarmTypeString + AlarmType.Standard });
            enumValue.Add(new EnumValue() { Value = (int)AlarmType.Latching, EnumStringId = AlarmTypeString + AlarmType.Latching });
            // A zero configured version means the extended type is never offered; otherwise it is
            // offered when the device version is at least that value, for example a configured 5.3
            // and a device at 5.4.
            if (//ExtendedAlarmType is supported
                (m_ExtendedAlarmTypeJbusVersion != 0) &&
                jbusVersion >= m_ExtendedAlarmTypeJbusVersion
                )
            {
                enumValue.Add(new EnumValue() { Value = (int)AlarmType.Extended, EnumStringId = AlarmTypeString + AlarmType.Extended });
            }

            return enumValue;
        }
    }
}
