namespace Rennetix.DirisDevice
{
    using Rennetix.Protocol;
    using Rennetix.Services;
    using System.Collections.Generic;
    using System.Xml.Linq;

    /// <summary>
    /// DatacenterEE100
    /// </summary>
   public  class DirisValueCombinationAlarmsDatacenter:DirisValueCombinationAlarmsConfigurationEE100
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xml_node_param"></param>
        public DirisValueCombinationAlarmsDatacenter(XElement xml_node_param) : base(xml_node_param)
        {
        }

        /// <summary>
        /// Return the alarm instance to be created
        /// </summary>
        /// <returns>instance of cminationalarm</returns>
        protected override CCombinationAlarmB30 GetCombinationAlarmInstance()
        {
            // Datacenter devices reuse the Digiware alarm instance.
            return new CCombinationAlarmDirisDigiware();
        }

        /// <summary>
        /// Return the alarm types for the device instance
        /// </summary>
        /// <returns>countis enum list</returns>
        protected override IList<EnumValue> GetAlarmTypes(double jbusVersion)
        {
            // The version argument is not used; Standard, Latching and Virtual are always offered,
            // and Extended never.
            IList<EnumValue> enumValue = new List<EnumValue>();
            enumValue.Add(new EnumValue() { Value = (int)AlarmType.Standard, EnumStringId = AlarmTypeString + AlarmType.Standard });
            enumValue.Add(new EnumValue() { Value = (int)AlarmType.Latching, EnumStringId = AlarmTypeString + AlarmType.Latching });
            enumValue.Add(new EnumValue() { Value = (int)AlarmType.Virtual, EnumStringId = AlarmTypeString + AlarmType.Virtual });

            return enumValue;
        }
    }
}
