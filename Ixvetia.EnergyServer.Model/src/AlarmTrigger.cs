/*
 * An alarm trigger condition that pairs an activation direction with an alarm id. It copies
 * through its copy constructor and compares by value, so two triggers with the same two settings
 * are equal and hash alike.
 */
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  /// <summary>
  /// Represents the trigger condition for the alarm
  /// </summary>
  [DataContract]
  public class AlarmTrigger : AlarmConfigurationTrigger
  {
    #region Constructor
    public AlarmTrigger()
      : base()
    {
      // A new trigger gets Downer activation and an empty id, so IdAlarm is non-null when
      // GetHashCode runs on a fresh instance.
      ActivationOn = ActivationOnExceed.Downer;
      IdAlarm = string.Empty;
    }

    public AlarmTrigger(AlarmTrigger model)
    {
      ActivationOn = model.ActivationOn;
      IdAlarm = model.IdAlarm;
    }
    #endregion

    #region Properties
    [DataMember]
    public ActivationOnExceed ActivationOn { get; set; }

    [DataMember]
    public string IdAlarm { get; set; }
    #endregion

    #region Public method

    public override object Copy()
    {
      return new AlarmTrigger(this);
    }

    public override bool Equals(object obj)
    {
      var alarmTrigger = obj as AlarmTrigger;
      // A null argument or any other type, including other trigger kinds, is never equal.
      if (alarmTrigger == null)
        return false;

      return ActivationOn == alarmTrigger.ActivationOn &&
             IdAlarm == alarmTrigger.IdAlarm;
    }

    public override int GetHashCode()
    {
      unchecked // Overflow is fine, just wrap
      {
        // Uses 17/23 combining: with field hashes a and b the result is (17*23 + a)*23 + b,
        // wrapping on overflow.
        var hash = 17;
        hash = hash*23 + ActivationOn.GetHashCode();
        hash = hash*23 + IdAlarm.GetHashCode();

        return hash;
      }
    }
    #endregion
  }
}
