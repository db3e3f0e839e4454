using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  [DataContract]
  public class AlarmComTrigger : AlarmConfigurationTrigger
  {
    /// <summary>
    /// Carries no settings, so a new instance is enough as a copy.
    /// </summary>
    public override object Copy()
    {
      return new AlarmComTrigger();
    }

    /// <summary>
    /// Returns true for any other trigger of the same type, as it carries no settings.
    /// </summary>
    public override bool Equals(object obj)
    {
      return obj != null && obj.GetType() == GetType();
    }
  }
}
