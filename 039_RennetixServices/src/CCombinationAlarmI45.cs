/*
 * Combination alarm variant with limits of 8 for Analog, 2 for Logical and 4 for Combination, and
 * 0 for any other type. It differs from CCombinationAlarmB30 only in the Logical limit, which the
 * base sets to 4.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Rennetix.Services
{
    [DataContract]
    public class CCombinationAlarmI45 : CCombinationAlarmB30
    {


        public CCombinationAlarmI45()
            : base()
        {
           
        }

        /// <summary>
        /// Called from the type setters, so setting Alarm2Type to Logical here sets
        /// MaximumAlarmsAlarm2 to 2.
        /// </summary>
        protected override int GetMaxAlarmsNumber(AlarmType value)
        {
            int ret = 0;
            switch (value)
            {
                case AlarmType.Analog:
                    ret = 8;
                    break;
                case AlarmType.Logical:
                    ret = 2;
                    break;
                case AlarmType.Combination:
                    ret = 4;
                    break;
            }
            return ret;
        }


    }
}
