/*
 * A model of a numbered load with an active flag. Every constructor goes through a BaseModel
 * constructor, which assigns a new Guid Id.
 */
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  [DataContract]
  public class DeviceLoad : BaseModel
  {
    #region Constructor

    public DeviceLoad()
    {

    }

    /// <summary>
    /// Constructor
    /// </summary>
    public DeviceLoad(int loadNumber, string name = null, bool isActive = false)
    {
      // With the default argument, Name becomes null, replacing the empty string that the base
      // constructor set.
      Name = name;
      LoadNumber = loadNumber;
      IsActive = isActive;
    }

    /// <summary>
    /// Copy Constructor
    /// </summary>
    public DeviceLoad(DeviceLoad model)
      : base(model)
    {
      // Name comes from the base copy constructor, but the copy receives a new Id.
      IsActive = model.IsActive;
      LoadNumber = model.LoadNumber;
    }
    #endregion

    #region Properties
    /// <summary>
    /// LoadNumber Property
    /// </summary>
    [DataMember]
    public int LoadNumber { get; set; }

    /// <summary>
    /// IsActive Property
    /// </summary>
    [DataMember]
    public bool IsActive { get; set; }
    #endregion

    #region Public methods
    public override object Copy()
    {
      return new DeviceLoad(this);
    }

    #endregion
  }
}
