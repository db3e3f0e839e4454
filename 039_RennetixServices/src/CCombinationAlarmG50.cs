/*
 * Combination alarm variant in which Analog, Logical and Combination each allow 2 referenced
 * alarms; any other type value gives 0. The limit is applied whenever Alarm1Type or Alarm2Type is
 * set.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CCombinationAlarmG50 : CCombinationAlarmB30
    {
        public CCombinationAlarmG50() : base()
        {
        }

        protected override int GetMaxAlarmsNumber(AlarmType value)
        {
            int ret = 0;
            switch (value)
            {
                case AlarmType.Analog:
                    ret = 2;
                    break;
                case AlarmType.Logical:
                    ret = 2;
                    break;
                case AlarmType.Combination:
                    ret = 2;
                    break;
            }
            return ret;
        }

      
    }
}
