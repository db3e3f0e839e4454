#region

using System;
using System.Xml.Linq;
using Rennetix.Device;
using Rennetix.Protocol;
using Rennetix.ProtocolModBus;
using Rennetix.Services;

#endregion

namespace Rennetix.DirisDevice
{
    /// <summary>
    ///     Class created in order to read the status of the events treated by Iris Digiware B30.
    ///     An event is characterized by:
    ///     * Status (Not acknowledged, Acknowledged, Disappeared, Not acknowledged inactive)
    ///     Value of Status :
    //      000   Not acknowledge
    //      001   Acknowledge
    //      002   Gone
    //      003   Not acknowledge inactive
    /// </summary>
    public class DirisValuePMDAlarmStatus : DeviceValue
    {
        #region Private Members

        /// <summary>
        /// The number of status slots to read, and the register distance between them. Both stay 0
        /// when their attribute is missing or cannot be parsed, and a count of 0 means nothing is
        /// read.
        /// </summary>
        private ushort m_EventsOccurances;
        private ushort m_OccuranceOffset;
        private string XML_OCCURENCES_OFFSET_STR = "OccurencesOffset";
        private string XML_EVENT_OCCURENCES_STR = "EventOccurences";

        #endregion

        /// <summary>
        ///     Default contructor for a class DirisValuePMDAlarmStatus.
        /// </summary>
        public DirisValuePMDAlarmStatus()
        {
            m_serviceValue = new CAlarmsStatus();
        }

        /// <summary>
        ///     Contructor for a class DirisValuePMDAlarmStatus.
        /// </summary>
        /// <param name="xml_node_param">Xml Node.</param>
        public DirisValuePMDAlarmStatus(XElement xml_node_param)
        {
            if (null != xml_node_param)
            {
                XAttribute attr = xml_node_param.Attribute(XML_OCCURENCES_OFFSET_STR);
                if (null != attr)
                {
                    ushort.TryParse(attr.Value, out m_OccuranceOffset);
                }

                attr = xml_node_param.Attribute(XML_EVENT_OCCURENCES_STR);
                if (null != attr)
                {
                    ushort.TryParse(attr.Value, out m_EventsOccurances);
                }
            }

            m_serviceValue = new CAlarmsStatus();
        }

        protected override void UpdateServiceValue(object cacheParam = null)
        {
        }

        public override ICmdResult ReadServiceForced(string s_dev_name, object param)
        {
            ICmdResult result = null;
            ushort start_addr = (Cfg as ServiceModBusCfg).StartAddress;
            ushort len = (Cfg as ServiceModBusCfg).Len;
            ushort[] regs_values;
            ProtocolModBus.ProtocolModBus prot = Protocol as ProtocolModBus.ProtocolModBus;

            (m_serviceValue as CAlarmsStatus).AlarmsStatus = new System.Collections.Generic.List<IAlarmStatus>();

            for (int i = 0; i < m_EventsOccurances; i++)
            {
                // Slot i is read at StartAddress + i * OccurencesOffset. For example, base 100
                // with offset 10 reads slot 2 at 120.
                start_addr = (ushort)((Cfg as ServiceModBusCfg).StartAddress + (m_OccuranceOffset * i));
                regs_values = prot.ReadOperation(start_addr, len, null);

                if ((null != regs_values) && (0 != regs_values.Length))
                {
                    AlarmStatus alarmStatus = GetAlarmStatusType(regs_values[0]);
                    (m_serviceValue as CAlarmsStatus).AlarmsStatus.Add(new CAlarmStatus(alarmStatus));
                    // The result is OK only while every slot read so far has succeeded; a failed
                    // read returns its failure at once. With no slots the result is null.
                    result = new CmdResultOK(s_dev_name, Cfg.ServiceName, ServiceValue);
                }
                else
                {
                    return new CmdResult(s_dev_name,
                        Cfg.ServiceName,
                        -4,
                        string.Format(@"Unable to read the data", Array.Empty<object>()));
                }
            }

            return result;
        }

        private AlarmStatus GetAlarmStatusType(ushort alarmStatusVal)
        {
            // Values other than 0 to 3 are reported as NotAcknowledge.
            var alarmStatusType = AlarmStatus.NotAcknowledge;
            switch (alarmStatusVal)
            {
                case 0:
                    alarmStatusType = AlarmStatus.NotAcknowledge;
                    break;
                case 1:
                    alarmStatusType = AlarmStatus.Acknowledge;
                    break;
                case 2:
                    alarmStatusType = AlarmStatus.Gone;
                    break;
                case 3:
                    alarmStatusType = AlarmStatus.NotAcknowledgeInactive;
                    break;
            }

            return alarmStatusType;
        }
    }
}
