/*
 * Serializable device record linking identifiers, name, group and configuration to a nested site
 * record.
 */
using System;
using System.Runtime.Serialization;

namespace Rennetix.Model.Base
{
  [DataContract()]
  public class DeviceModelBase : Rennetix.Base.Model.ModelBase
  {
    [DataMember()]
    public SiteModelBase Site { get; set; }
    [DataMember()]
    public String DeviceId { get; set; }
    [DataMember()]
    public String Name { get; set; }
    [DataMember()]
    public String GroupName { get; set; }
    [DataMember()]
    public Device.DeviceConfig DCSConfig { get; set; }

    public override string ToString()
    {
      // Only the identifier and name are printed; site, group and configuration are left out.
      return String.Format("[DeviceId={0}::Name={1}]", this.DeviceId, this.Name);
    }
  }
}
