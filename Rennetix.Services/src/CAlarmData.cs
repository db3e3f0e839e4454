/*
 * Carries one alarm log entry as a data contract: cause, table index, system cause type,
 * criticality, start and end times, duration and optional cause-specific details. Key is computed
 * from cause, table index and start time on every read.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    using Ixvetia.Framework.Extension;

    [DataContract]
    public class CAlarmData
    {
        public CAlarmData()
        { 
        }

        [DataMember]
        public string Key
        {
            get
            {
                // Example: cause X, table index 3 and a StartDate at Unix second 1000 give
                // "X.3.1000"; the enum is written by its name.
                return string.Format("{0}.{1}.{2}", AlarmCause, AlarmTableIndex, StartDate.ToUnixTimestamp());
            }
            // The setter drops any incoming value, so a Key read back from serialized data is
            // ignored and recomputed.
            set { }
        }

        /// <summary>
        /// 告警类型
        /// </summary>
        [DataMember]
        public AlarmLogType AlarmCause { get; set; }

        /// <summary>
        /// 告警表下标
        /// </summary>
        [DataMember]
        public ushort AlarmTableIndex { get; set; }

        /// <summary>
        /// 系统告警类型
        /// </summary>
        [DataMember]
        public SystemAlarmType SystemAlarmCauseType { get; set; }

        /// <summary>
        /// 事件等级
        /// </summary>
        [DataMember]
        public B30Criticality Criticality { get; set; }

        /// <summary>
        /// 告警开始时间
        /// </summary>
        [DataMember]
        public DateTime StartDate { get; set; }

        /// <summary>
        /// 告警结束时间
        /// </summary>
        [DataMember]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// 告警发射时长
        /// </summary>
        [DataMember]
        public TimeSpan Duration { get; set; }

        /// <summary>
        /// Omitted from output when null; holds one of the CSpecificDataLogBase subclasses.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public CSpecificDataLogBase SpecificData { get; set; }        
    }
}
