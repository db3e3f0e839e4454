/*
 * Configures unballasting alarms for the I45 from the B30 version, replacing only the outputs
 * offered for reporting.
 */
using Rennetix.Manager;
using Rennetix.Protocol;
using Rennetix.Services;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennetix.DirisDevice
{
    public class DirisValueUnballastingAlarmsConfigurationI45 : DirisValueUnballastingAlarmsConfigurationB30
    {
        public DirisValueUnballastingAlarmsConfigurationI45(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        /// <summary>
        /// Cfg and protocol are ignored, and the list comes from the fixed EE100 helper.
        /// </summary>
        protected override IList<EnumValue> GetAvailableOutputForReport(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            return GetAvailableOutputForReportEE100();
        }
    }
}
