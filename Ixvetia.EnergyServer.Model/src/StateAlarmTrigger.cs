/*
 * The trigger condition for a state alarm: a state id, an activation direction and an OnActivation
 * flag. Copies are made field by field, and equality and hashing are by value over these three
 * fields.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  /// <summary>
  /// Represents the trigger condition for the state alarm
  /// </summary>
  [DataContract]
  public class StateAlarmTrigger : AlarmConfigurationTrigger
  {
    #region Constructor
    public StateAlarmTrigger()
    {
      // Defaults are Downer, an empty id and false, which keeps IdState non-null for the hash
      // below.
      ActivationOn = ActivationOnExceed.Downer;
      IdState = string.Empty;
      OnActivation = false;
    }

    public StateAlarmTrigger(StateAlarmTrigger model)
    {
      ActivationOn = model.ActivationOn;
      IdState = model.IdState;
      OnActivation =model.OnActivation;
    }
    #endregion

    #region Properties
    [DataMember]
    public ActivationOnExceed ActivationOn { get; set; }

    [DataMember]
    public String IdState { get; set; }

    [DataMember]
    public bool OnActivation { get; set; }
    #endregion

    #region Public method
    public override object Copy()
    {
      return new StateAlarmTrigger(this);
    }

    public override bool Equals(object obj)
    {
      var alarmTrigger = obj as StateAlarmTrigger;
      // A null argument or any other trigger type is never equal.
      if (alarmTrigger == null)
        return false;

      return 
        ActivationOn == alarmTrigger.ActivationOn && 
        IdState == alarmTrigger.IdState &&
        OnActivation == alarmTrigger.OnActivation;
    }

    public override int GetHashCode()
    {
      unchecked // Overflow is fine, just wrap
      {
        // Computes ((17*23 + a)*23 + b)*23 + c over the three field hashes, wrapping on overflow.
        // OnActivation hashes to 1 for true and 0 for false.
        var hash = 17;
        hash = hash * 23 + ActivationOn.GetHashCode();
        hash = hash * 23 + IdState.GetHashCode();
        hash = hash * 23 + OnActivation.GetHashCode();

        return hash;
      }
    }
    #endregion
  }
}
