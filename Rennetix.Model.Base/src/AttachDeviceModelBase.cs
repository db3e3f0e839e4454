/*
 * Carries a site number, device identifier and client identifier as serializable data-contract
 * members, and renders them as one labelled string.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.Model.Base
{
  [DataContract()]
  public class AttachDeviceModelBase : Rennetix.Base.Model.ModelBase
  {
    [DataMember()]
    public Int64 SiteId { get; set; }
    [DataMember()]
    public String DeviceId { get; set; }
    [DataMember()]
    public String ClientId { get; set; }

    public override string ToString()
    {
      // Null identifiers print as empty text after their labels.
      return String.Format("{0}::SiteId={1}::DeviceId={2}::ClientId={3}", this.GetType().Name, this.SiteId, this.DeviceId, this.ClientId);
    }

  }
}
