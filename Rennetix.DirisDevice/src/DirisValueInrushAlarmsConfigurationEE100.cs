/*
 * Adapts the B30 inrush alarm configuration to the EE100. Acknowledgement inputs and report
 * outputs come from the fixed EE100 lists, whatever configuration or protocol is passed, and only
 * two acknowledgement methods are offered.
 */
using System.Xml.Linq;
using Rennetix.Protocol;
using Rennetix.Services;
using System.Collections.Generic;
using Rennetix.Device;
namespace Rennetix.DirisDevice
{
    public class DirisValueInrushAlarmsConfigurationEE100 : DirisValueInrushAlarmsConfigurationB30
    {

        #region Constructors
        public DirisValueInrushAlarmsConfigurationEE100(XElement xml_node_param)
            : base(xml_node_param)
        {
        }
        #endregion

        #region Override

        /// <summary>
        /// Both parameters are ignored here.
        /// </summary>
        protected override IList<EnumValue> GetAvailableInputsForAcknowlegement(ServiceCfg Cfg, Protocol.Protocol protocol)
        {
            return GetAvailableInputsForAcknowlegementEE100();
        }
        protected override IList<EnumValue> GetAvailableOutputForReport(ServiceCfg Cfg, Protocol.Protocol protocol)
        {

            return GetAvailableOutputForReportEE100();

        }
       

        /// <summary>
        /// Offers NONE and HAND only, in that order. The temporary CAlarmB30 serves just to hold
        /// the list that is returned, and each entry's string id is AcknowledgementMethodString
        /// followed by the enum name.
        /// </summary>
        protected override IList<EnumValue> GetAvailableAcknowlegement()
        {
            CAlarmB30 tmpService = new CAlarmB30();

            tmpService.AvailableAcknowledgementMethod = new List<EnumValue>();
            //NONE
            tmpService.AvailableAcknowledgementMethod.Add(new EnumValue()
            {
                Value = (ushort)Acknowledgment.NONE,
                EnumStringId = AcknowledgementMethodString + Acknowledgment.NONE.ToString()
            });
            //HAND
            tmpService.AvailableAcknowledgementMethod.Add(new EnumValue()
            {
                Value = (ushort)Acknowledgment.HAND,
                EnumStringId = AcknowledgementMethodString + Acknowledgment.HAND.ToString()
            });

            return tmpService.AvailableAcknowledgementMethod;
        }

        #endregion
    }

}
