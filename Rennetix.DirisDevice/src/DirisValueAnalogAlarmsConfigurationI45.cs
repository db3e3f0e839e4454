/*
 * Configures analog alarms for the I45 by reusing the EE100 analog alarm configuration unchanged,
 * except that the alarm object it creates is a CAnalogAlarmB30.
 */
using Rennetix.Manager;
using Rennetix.Protocol;
using Rennetix.Services;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueAnalogAlarmsConfigurationI45 : DirisValueAnalogAlarmsConfigurationEE100
    {
        public DirisValueAnalogAlarmsConfigurationI45(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        #region overriden methods

        protected override CAnalogAlarmB30 GetAnalogAlarmInstance()
        {
            return new CAnalogAlarmB30();
        }

        #endregion overriden methods
    }
}
