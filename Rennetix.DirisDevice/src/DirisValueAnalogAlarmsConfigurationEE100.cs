/*
 * Adapts the B30 analog alarm configuration to the EE100. Its alarm objects are built as
 * CAnalogAlarmEE100, the input and output choices come from the fixed EE100 lists in the base
 * class whatever configuration or protocol is passed, and no option modules are offered.
 */
using System;
using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.Services;
using System.Collections.Generic;
using Rennetix.Device;
namespace Rennetix.DirisDevice
{

    public class DirisValueAnalogAlarmsConfigurationEE100 : DirisValueAnalogAlarmsConfigurationB30
    {     

        #region Constructors
        public DirisValueAnalogAlarmsConfigurationEE100(XElement xml_node_param)
            : base(xml_node_param)
        {         
           
        }
        #endregion

        #region Override


        protected override CAnalogAlarmB30 GetAnalogAlarmInstance()
        {
            return new CAnalogAlarmEE100();
        }


        protected override IList<EnumValue> GetAvailableInputsForAcknowlegement(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            return GetAvailableInputsForAcknowlegementEE100();
        }
        protected override IList<EnumValue> GetAvailableOutputForReport(ServiceCfg Cfg, Protocol.Protocol protocol)
        {

            return GetAvailableOutputForReportEE100();

        }

        protected override List<String> GetOptionModulesList()
        {
            // An empty list, so no option-module entries are added.
            return new List<String>();
        }
        #endregion
    }

}
