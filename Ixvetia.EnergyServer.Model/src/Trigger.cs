using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  /// <summary>
  /// Represents a trigger for the job engine
  /// </summary>
  [DataContract]
  public abstract class Trigger : BaseModel
  {
    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public Trigger()
      : base()
    {

    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="isActive">Set if the job is active or not</param>
    public Trigger(bool isActive)
      : base()
    {
      // The parameterless constructor leaves IsActive false.
      IsActive = isActive;
    }


    /// <summary>
    /// Copy Constructor
    /// </summary>
    public Trigger(Trigger model)
      : base(model)
    {
      IsActive = model.IsActive;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Serialized flag telling whether the trigger is active.
    /// </summary>
    [DataMember]
    public bool IsActive { get; set; }
    #endregion
  }
}
