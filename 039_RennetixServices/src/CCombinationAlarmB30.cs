/*
 * Describes an alarm that combines two other alarms, each chosen by a type and an index, through
 * an EventCombinationMode operation. Setting Alarm1Type or Alarm2Type also recomputes that alarm's
 * maximum count through the virtual GetMaxAlarmsNumber, which lets device subclasses change the
 * limits. The constructor calls the virtual AssignAvailableAlarmTypes to build the list of
 * selectable types, and subclasses can override that too.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Rennetix.Services
{
    [DataContract]
    public class CCombinationAlarmB30 : CAlarmB30
    {
        #region Constants


        /// <summary>
        /// Joined with an enum name to form a string id; for example AlarmType.Logical gives
        /// "AlarmType_Logical".
        /// </summary>
        protected const string AlarmTypeString = "AlarmType_";
        #endregion

        /// <summary>
        /// Private by C# default; in the code shown they are set only through the type properties,
        /// which keeps the matching maximums in step.
        /// </summary>
        AlarmType m_alarm1Type;
        AlarmType m_alarm2Type;

        #region members
        private int m_alarm1Index;
        private int m_maximumAlarmsAlarm1;
        private IList<EnumValue> m_availableAlarmTypes;
        private int m_maximumAlarmsAlarm2;
        private int m_alarm2Index;
        private EventCombinationMode m_operation;
        #endregion

        #region ctor
        /// <summary>
        /// The base constructor runs first; the virtual call then reaches a subclass override
        /// before that subclass's own constructor body runs.
        /// </summary>
        public CCombinationAlarmB30() : base()
        {
            AssignAvailableAlarmTypes();

        }
        #endregion

        #region public properties

        [DataMember]
        public AlarmType Alarm1Type
        {
            get
            {
                return m_alarm1Type;
            }
            set
            {
                m_alarm1Type = value;
                // Keeps the maximum tied to the type; for AlarmType.Analog this sets 8 in this
                // class. Assigning MaximumAlarmsAlarm1 directly afterwards replaces the computed
                // value.
                MaximumAlarmsAlarm1 = GetMaxAlarmsNumber(value);

            }
        }

        /// <summary>
        /// Maps a type to how many alarms of that kind can be referenced: Analog gives 8, Logical 4
        /// and Combination 4.
        /// </summary>
        protected virtual int GetMaxAlarmsNumber(AlarmType value)
        {
             // Any enum value not matched below yields 0.
             int ret = 0;
             switch (value)
             {
                 case AlarmType.Analog:
                     ret = 8;
                     break;
                 case AlarmType.Logical:
                     ret = 4;
                     break;
                 case AlarmType.Combination:
                     ret = 4;
                     break;
             }
             return ret;
        }

        [DataMember]
        public int Alarm1Index
        {
            get
            {
                return m_alarm1Index;
            }
            set
            {
                m_alarm1Index = value;
            }
        }

        /// <summary>
        /// Derived from Alarm1Type, but the public setter lets it be set on its own and differ from
        /// the computed value.
        /// </summary>
        [DataMember]
        public int MaximumAlarmsAlarm1
        {
            get
            {
                return m_maximumAlarmsAlarm1;
            }
            set
            {
                m_maximumAlarmsAlarm1 = value;
            }
        }

        [DataMember]
        public AlarmType Alarm2Type
        {
            get
            {
                return m_alarm2Type;
            }
            set
            {
                m_alarm2Type = value;
                MaximumAlarmsAlarm2 = GetMaxAlarmsNumber(value);
            }
        }

        /// <summary>
        /// Value and string-id pairs offered for selection; Value is a literal integer, not a cast
        /// of the enum.
        /// </summary>
        [DataMember]
        public IList<EnumValue> AvailableAlarmTypes
        {
            get
            {
                return m_availableAlarmTypes;
            }
            set
            {
                m_availableAlarmTypes = value;
            }
        }

        [DataMember]
        public int MaximumAlarmsAlarm2
        {
            get
            {
                return m_maximumAlarmsAlarm2;
            }
            set
            {
                m_maximumAlarmsAlarm2 = value;
            }
        }

        [DataMember]
        public int Alarm2Index
        {
            get
            {
                return m_alarm2Index;
            }
            set
            {
                m_alarm2Index = value;
            }
        }

        [DataMember]
        public EventCombinationMode Operation
        {
            get
            {
                return m_operation;
            }
            set
            {
                m_operation = value;
            }
        }
        #endregion

        #region protected methods
        /// <summary>
        /// Builds a new list each time and replaces the old one; the Value numbers 0, 1 and 2 are
        /// written in by hand and must be kept in step with the AlarmType order.
        /// </summary>
        protected virtual void AssignAvailableAlarmTypes()
        {
            AvailableAlarmTypes = new List<EnumValue>();
            AvailableAlarmTypes.Add(new EnumValue() { Value = 0, EnumStringId = AlarmTypeString + AlarmType.Analog.ToString() });
            AvailableAlarmTypes.Add(new EnumValue() { Value = 1, EnumStringId = AlarmTypeString + AlarmType.Logical.ToString() });
            AvailableAlarmTypes.Add(new EnumValue() { Value = 2, EnumStringId = AlarmTypeString + AlarmType.Combination.ToString() });
        }

        #endregion
    }
}
