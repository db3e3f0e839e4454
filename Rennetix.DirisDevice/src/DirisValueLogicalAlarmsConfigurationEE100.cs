/*
 * Logical alarms configuration for EE100, reusing the B30 behaviour except for two lists. The
 * inputs usable for acknowledgement and the outputs usable for reporting come from the base EE100
 * helpers. The Cfg and protocol arguments are not passed on to those helpers.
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
    public class DirisValueLogicalAlarmsConfigurationEE100 : DirisValueLogicalAlarmsConfigurationB30
    {
        string OutputsStr = "Outputs_";
        string InputsStr = "Inputs_";
        public DirisValueLogicalAlarmsConfigurationEE100(XElement xml_node_param)
            : base(xml_node_param)
        {
        }
        protected override IList<EnumValue> GetAvailableInputsForAcknowlegement(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            return GetAvailableInputsForAcknowlegementEE100();
        }
        protected override IList<EnumValue> GetAvailableOutputForReport(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            return GetAvailableOutputForReportEE100();
        }
    }
}
