namespace Rennetix.Services
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Combination Alarm B30 Object Class
    /// </summary>
    [DataContract]
    public class CCombinationAlarmB30 : CAlarmB30
    {
        /// <summary>
        /// Modified alarm 1 type.
        /// </summary>
        private AlarmType m_alarm1Type;

        /// <summary>
        /// Modified alarm 2 type.
        /// </summary>
        private AlarmType m_alarm2Type;

        /// <summary>
        /// The alarm type string in the enum alarm type.
        /// </summary>
        protected const string AlarmTypeString = "AlarmType_";

        /// <summary>
        /// Initializes a new instance of the <see cref="CCombinationAlarmB30"/> class.
        /// </summary>
       public CCombinationAlarmB30() : base()
        {
            // This runs after the base constructor, so the acknowledgement list is already filled
            // when the alarm types are assigned.
            this.AssignAvailableAlarmTypes();
        }

        /// <summary>
        /// Gets or sets the alarm 1 type. It limits the setting of the alarm id(index).
        /// </summary>
        /// <value>
        /// The alarm1 type.
        /// </value>
        [DataMember]
        public AlarmType Alarm1Type
        {
            get
            {
                return this.m_alarm1Type;
            }
            
            set
            {
                this.m_alarm1Type = value;
                // Setting the type also resets the allowed index range. For example, Analog allows
                // 8 alarms and Logical allows 4.
                this.MaximumAlarmsAlarm1 = this.GetMaxAlarmsNumber(value);
            }
        }

        /// <summary>
        /// Gets the max alarms number for alarm type.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Returns maximum number of alarm for selected alarm type.</returns>
        protected virtual int GetMaxAlarmsNumber(AlarmType value)
        {
            int maxAlarms=0;

            // A type not listed below leaves the maximum at 0.
            switch (value)
            {
                case AlarmType.Analog:
                    maxAlarms = 8;
                    break;
                case AlarmType.Logical:
                    maxAlarms = 4;
                    break;
                case AlarmType.Combination:
                    maxAlarms = 4;
                    break;
            }

            return maxAlarms;
        }

        /// <summary>
        /// Gets or sets the alarm 1 index.
        /// </summary>
        /// <value>
        /// The alarm1 index.
        /// </value>
        [DataMember]
        public int Alarm1Index { get; set; }

        /// <summary>
        /// Gets or sets the maximum alarms alarm1.
        /// </summary>
        /// <value>
        /// The maximum alarms alarm1.
        /// </value>
        [DataMember]
        public int MaximumAlarmsAlarm1 { get; set; }

        /// <summary>
        /// Gets or sets the alarm 2 type. It limits the setting of the alarm id(index).
        /// </summary>
        /// <value>
        /// The alarm2 type.
        /// </value>
        [DataMember]
        public AlarmType Alarm2Type
        {
            get
            {
                return this.m_alarm2Type;
            }

            set
            {
                this.m_alarm2Type = value;
                // Same rule as Alarm1Type: changing the type recomputes MaximumAlarmsAlarm2.
                this.MaximumAlarmsAlarm2 = this.GetMaxAlarmsNumber(value);
            }
        }

        /// <summary>
        /// Gets or sets the available alarm types(Analog/Logical/Compination).
        /// </summary>
        /// <value>
        /// The available alarm types.
        /// </value>
        [DataMember]
        public IList<EnumValue> AvailableAlarmTypes { get; set; }

        /// <summary>
        /// Gets or sets the maximum alarms alarm2.
        /// </summary>
        /// <value>
        /// The maximum alarms alarm2.
        /// </value>
        [DataMember]
        public int MaximumAlarmsAlarm2 { get; set; }

        /// <summary>
        /// Gets or sets the alarm 2 index.
        /// </summary>
        /// <value>
        /// The index of the alarm2.
        /// </value>
        [DataMember]
        public int Alarm2Index { get; set; }

        /// <summary>
        /// Gets or sets the alarm combination operation ( 0-NA, 1-AND, 2-OR, 3-XOR ).
        /// </summary>
        /// <value>
        /// The combination operation.
        /// </value>
        [DataMember]
        public EventCombinationMode Operation { get; set; }

        /// <summary>
        /// Assign(fill) the values of the list of available Alarm type (enumeration).
        /// </summary>
        protected virtual void AssignAvailableAlarmTypes()
        {
            this.AvailableAlarmTypes = new List<EnumValue>();
            // Values 0, 1 and 2 pair with ids such as "AlarmType_Analog". They must stay in step
            // with the AlarmType names.
            this.AvailableAlarmTypes.Add(new EnumValue { Value = 0, EnumStringId = AlarmTypeString + AlarmType.Analog.ToString() });
            this.AvailableAlarmTypes.Add(new EnumValue { Value = 1, EnumStringId = AlarmTypeString + AlarmType.Logical.ToString() });
            this.AvailableAlarmTypes.Add(new EnumValue { Value = 2, EnumStringId = AlarmTypeString + AlarmType.Combination.ToString() });
        }
    }
}
