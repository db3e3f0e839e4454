namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;
    using Rennetix.Services;
    using System.Collections.Generic;
    using System.Xml.Linq;

    /// <summary>
    /// Countis Digiware combination alarms, built on the EE100 configuration with the Digiware
    /// alarm instance.
    /// </summary>
    public class DirisValueCombinationAlarmsConfigurationCountisDigiware : DirisValueCombinationAlarmsConfigurationEE100
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="xml_node_param">configuration xml node</param>
        public DirisValueCombinationAlarmsConfigurationCountisDigiware(XElement xml_node_param) : base(xml_node_param)
        {
        }

        /// <summary>
        /// Return the alarm instance to be created
        /// </summary>
        /// <returns>instance of cminationalarm</returns>
        protected override CCombinationAlarmB30 GetCombinationAlarmInstance()
        {
            return new CCombinationAlarmDirisDigiware();
        }
        /// <summary>
        /// Return the alarm types for the device instance
        /// </summary>
        /// <returns>countis enum list</returns>
        protected override IList<EnumValue> GetAlarmTypes(double jbusVersion)
        {
            // The version argument is not used; all four alarm types, Extended included, are
            // always offered.
            IList<EnumValue> enumValue = new List<EnumValue>();
            enumValue.Add(new EnumValue() { Value = (int)AlarmType.Standard, EnumStringId = AlarmTypeString + AlarmType.Standard });
            enumValue.Add(new EnumValue() { Value = (int)AlarmType.Latching, EnumStringId = AlarmTypeString + AlarmType.Latching });
            enumValue.Add(new EnumValue() { Value = (int)AlarmType.Extended, EnumStringId = AlarmTypeString + AlarmType.Extended });
            enumValue.Add(new EnumValue() { Value = (int)AlarmType.Virtual, EnumStringId = AlarmTypeString + AlarmType.Virtual });

            return enumValue;
        }
    }
}
