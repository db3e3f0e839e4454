/*
 * Configuration section content for value recording: a serializable list of recording entries plus
 * MaxPoints and LogSize settings. It adds no validation of its own, and its Value, formatted
 * string and unit are empty.
 */
using System;
using System.Windows.Automation.Peers;  
 
using System.Runtime.Serialization;
using Rennetix.Services;
using Rennetix.Services.Setup;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;


namespace Rennetix.Services
{
    [DataContract]
    public class CSectionContentValuesRecording : CCfgSectionContentBase, ICfgSectionContentValuesRecording
    {
        public CSectionContentValuesRecording()
        {
            // The property is typed IList but starts as an empty List, so entries can be added at
            // once; a deserialized instance gets its list from the data instead.
            ValueRecordings = new System.Collections.Generic.List<CValueRecording>();
        }

        [DataMember]
        public System.Collections.Generic.IList<CValueRecording> ValueRecordings { get; set; }

        [DataMember]
        public int MaxPoints { get; set; }

        [DataMember]
        public int LogSize { get; set; }

        public override string Value
        {
            get { return string.Empty.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public override string DefaultUnit
        {
            get
            {
                return string.Empty;
            }
        }

        public override string ToFormattedString(string format, IFormatProvider provider)
        {
            return Value;
        }
    }
}
