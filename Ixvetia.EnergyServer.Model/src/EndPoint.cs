using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Common.Misc.Extensions;

namespace Ixvetia.EnergyServer.Model
{
  /// <summary>
  /// Represents a communication end point
  /// </summary>
  [DataContract]
  [KnownType("GetKnownTypes")]
  public class EndPoint : BaseModel
  {
    #region Private field

    /// <summary>
    /// list of all strong typed model that inherit from this class
    /// </summary>
    private static IList<System.Type> s_knownsTypes =
      typeof(EndPoint).GetKnownTypes();
    #endregion

    #region Constructor

    /// <summary>
    /// Protected, so end points are built through a subclass or through EmptyObject.
    /// </summary>
    protected EndPoint() { }

    /// <summary>
    /// Copies only the Name; the Id comes from the base constructor.
    /// </summary>
    protected EndPoint(EndPoint model)
    {
      Name = model.Name;
    }

    #endregion
    #region Public method

    public override object Copy()
    {
      return new EndPoint(this);
    }

    /// <summary>
    /// Called by the data contract serializer, through the KnownType attribute, to learn the types
    /// derived from EndPoint.
    /// </summary>
    public static IEnumerable<System.Type> GetKnownTypes()
    {
      return s_knownsTypes;
    }

    #endregion

    #region Public Static Field

    /// <summary>
    /// A shared placeholder named "None"; IPEndPoint.ToString looks for that same name.
    /// </summary>
    public static EndPoint EmptyObject = new EndPoint { Name = "None" };
    #endregion
  }
}
