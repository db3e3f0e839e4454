using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  /// <summary>
  /// Represents an job model
  /// </summary>
  [DataContract]
  public abstract class Job : BaseModel
  {
    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public Job()
      : base()
    {
    }

    /// <summary>
    /// Copy constructor
    /// </summary>
    public Job(Job model)
      : base(model)
    {
    }
 
    #endregion
  }
}
