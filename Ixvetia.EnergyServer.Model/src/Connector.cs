using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  /// <summary>
  /// Connector data model
  ///  Contain all configuration related
  ///  to the connection of the device to the local server.
  /// </summary>
  [DataContract]
  public class Connector : BaseModel
  {
    #region Constructor 
    /// <summary>
    /// Starts with an empty end point list, so callers can add to it without a null check.
    /// </summary>
    public Connector()
      : base()
    {
      GatewayEndpoints = new List<EndPoint>();
    }

    protected Connector(Connector model)
      : base(model)
    {
      // Each end point is copied through its own Copy; OfType drops any result that is not an
      // EndPoint, so the new list can be shorter than the source.
      GatewayEndpoints = 
        model.GatewayEndpoints.Select(item=> item.Copy()).OfType<EndPoint>().ToList();
    }
    #endregion

    #region Properties

    /// <summary>
    /// IP addresses of the end point,
    /// corresponding to to the gateway translator
    /// </summary>
    [DataMember]
    public List<EndPoint> GatewayEndpoints { get; set; }


    #endregion

    #region Public method

    public override object Copy()
    {
      return new Connector(this);
    }

    #endregion
  }
}
