/*
 * The trigger condition for a differential alarm: a threshold value, which side of that threshold
 * counts, and an activation mode. Instances copy field by field. Equality and hashing are by value
 * over all three settings, so a copy equals its source.
 */
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  /// <summary>
  /// Represents the trigger condition for the differential alarm
  /// </summary>
  [DataContract]
  public class DifferentialAlarmTrigger : AlarmConfigurationTrigger
  {
    #region Constructor
    public DifferentialAlarmTrigger()
    {
      // A new trigger watches both directions and activates on threshold exceed. ThresholdValue
      // stays at its default 0.0 until it is set.
      ThresholdExceed = ThresholdExceedType.Both;
      ActivationMode = ActivationModeType.ActivateOnThresholdExceed;
    }

    public DifferentialAlarmTrigger(DifferentialAlarmTrigger model)
    {
      ThresholdExceed = model.ThresholdExceed;
      ActivationMode = model.ActivationMode;
      ThresholdValue = model.ThresholdValue;
    }
    #endregion

    #region Properties
    [DataMember]
    public ThresholdExceedType ThresholdExceed { get; set; }

    [DataMember]
    public double ThresholdValue { get; set; }

    [DataMember]
    public ActivationModeType ActivationMode { get; set; }
    #endregion

    #region Public method
    public override object Copy()
    {
      return new DifferentialAlarmTrigger(this);
    }

    public override bool Equals(object obj)
    {
      var distributionTrigger = obj as DifferentialAlarmTrigger;
      if (distributionTrigger == null)
        return false;

      // Doubles are compared exactly, so a threshold computed as 0.1 + 0.2 does not equal one set
      // to 0.3.
      return
        ActivationMode == distributionTrigger.ActivationMode &&
        ThresholdExceed == distributionTrigger.ThresholdExceed &&
        ThresholdValue == distributionTrigger.ThresholdValue;
    }

    public override int GetHashCode()
    {
      unchecked // Overflow is fine, just wrap
      {
        // Uses the same 17/23 fold as Equals' fields: ((17*23 + a)*23 + b)*23 + c for the three
        // field hashes, wrapping on overflow.
        var hash = 17;
        hash = hash*23 + ActivationMode.GetHashCode();
        hash = hash*23 + ThresholdExceed.GetHashCode();
        hash = hash*23 + ThresholdValue.GetHashCode();

        return hash;
      }
    }
    #endregion
  }
}
