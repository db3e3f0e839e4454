/*
 * Holds a threshold alarm condition made of an activation direction, a threshold value and a
 * hysteresis, defaulting to Downer, 0 and 0. It derives from AlarmConfigurationTrigger and
 * supports copying and value equality, so the triggers held by alarm and digital variables can be
 * duplicated and compared.
 */
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
    [DataContract]
    public class ThresholdAlarmTrigger : AlarmConfigurationTrigger
    {
        public ThresholdAlarmTrigger()
        {
            Activation = ActivationMode.Downer;
            ThresholdValue = 0d;
            Hysteresis = 0d;
        }

        /// <summary>
        /// Copies the three properties declared in this class.
        /// </summary>
        public ThresholdAlarmTrigger(ThresholdAlarmTrigger model)
        {
            Activation = model.Activation;
            ThresholdValue = model.ThresholdValue;
            Hysteresis = model.Hysteresis;
        }

        [DataMember]
        public ActivationMode Activation { get; set; }

        [DataMember]
        public double ThresholdValue { get; set; }

        [DataMember]
        public double Hysteresis { get; set; }

        public override object Copy()
        {
            return new ThresholdAlarmTrigger(this);
        }

        /// <summary>
        /// Returns true only when obj is a ThresholdAlarmTrigger, or a subclass that passes the as
        /// cast, with the same direction and exactly equal double values.
        /// </summary>
        public override bool Equals(object obj)
        {
            ThresholdAlarmTrigger toCompare = obj as ThresholdAlarmTrigger;
            return toCompare != null && Activation == toCompare.Activation && Hysteresis == toCompare.Hysteresis && ThresholdValue == toCompare.ThresholdValue;
        }
               
        /// <summary>
        /// Mixes the same three fields that Equals compares, using the multiply-by-23-and-add
        /// scheme seeded with 17, so equal triggers hash alike; overflow wraps unless checked
        /// arithmetic is enabled.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 17;
            hashCode = hashCode * 23 + Activation.GetHashCode();
            hashCode = hashCode * 23 + Hysteresis.GetHashCode();
            hashCode = hashCode * 23 + ThresholdValue.GetHashCode();
            return hashCode;
        }
    }
}
