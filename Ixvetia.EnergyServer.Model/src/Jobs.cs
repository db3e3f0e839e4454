using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  /// <summary>
  /// Represents a class container which host all 
  /// the job model defined in energy server model package.
  /// </summary>
  [DataContract]
  public class Jobs : Job
  {
    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public Jobs()
    {
      // Starts with an empty child list.
      Children = new List<Job>();
    }

    public Jobs(Jobs model)
      : base(model)
    {
      // A new list that refers to the same Job objects, so the children themselves are shared with
      // the source.
      Children = new List<Job>(model.Children);
    }

    #endregion

    #region Properties
    /// <summary>
    /// Children Property
    /// </summary>
    public List<Job> Children { get; set; }
    #endregion

    #region Public methods
    /// <summary>
    /// Returns a new container holding the same child jobs.
    /// </summary>
    public override object Copy()
    {
      return new Jobs(this);
    }
    #endregion
  }
}
