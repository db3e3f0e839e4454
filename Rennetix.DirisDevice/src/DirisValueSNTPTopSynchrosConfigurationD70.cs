/*
 * Limits the D70 synchronization sources to gateway, local RTC and NTP, each given a string id
 * made by prefixing the enum name with "SynchroSource_", such as "SynchroSource_NTP".
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Rennetix.Services;

namespace Rennetix.DirisDevice
{
    public class DirisValueSNTPTopSynchrosConfigurationD70 : DirisValueSNTPTopSynchrosConfigurationG50
    {
        const string SourceType = "SynchroSource_";

        public DirisValueSNTPTopSynchrosConfigurationD70(XElement xml_node_param)
            : base(xml_node_param)
        {
        }

        /// <summary>
        /// Each call builds a new list, so a caller's changes to it do not carry over to later
        /// calls.
        /// </summary>
        protected override IList<EnumValue> AssignAvailableSynchroSources()
        {
            IList<EnumValue> availableSynchroSources = new List<EnumValue>();
            availableSynchroSources.Add(new EnumValue { Value = (int)SynchroSource.GATEWAY, EnumStringId = SourceType + SynchroSource.GATEWAY.ToString() });
            availableSynchroSources.Add(new EnumValue { Value = (int)SynchroSource.USE_LOCAL_RTC, EnumStringId = SourceType + SynchroSource.USE_LOCAL_RTC.ToString() });
            availableSynchroSources.Add(new EnumValue { Value = (int)SynchroSource.NTP, EnumStringId = SourceType + SynchroSource.NTP.ToString() });
            return availableSynchroSources;
        }
    }
}
