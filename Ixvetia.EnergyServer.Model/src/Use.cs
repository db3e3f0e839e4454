/*
 * A fixed catalogue of energy use keys. The static constructor fills Use.All once with seventeen
 * keys, with USE1–USE3 and then NONE at the end.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  /// <summary>
  /// Use
  /// </summary>
  public class Use
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public Use(string key)
    {
      Key = key;
    }

    /// <summary>
    /// Key Property
    /// </summary>
    [DataMember]
    public string Key { get; set; }

    public static List<Use> All;
    static Use()
    {
      // Insertion order is kept, so All[0] is HEATING and All[16] is NONE. Finding a key means
      // scanning the list.
      All = new List<Use>();
      All.Add(new Use("HEATING"));
      All.Add(new Use("VENTILATION"));
      All.Add(new Use("AIRCONDITIONNING"));
      All.Add(new Use("AUXILIARY"));
      All.Add(new Use("INSIDELIGHTNING"));
      All.Add(new Use("OUTSIDELIGHTNING"));
      All.Add(new Use("OUTLET"));
      All.Add(new Use("HOTWATER"));
      All.Add(new Use("COLDWATER"));
      All.Add(new Use("FROZENWATER"));
      All.Add(new Use("PV"));
      All.Add(new Use("IT"));
      All.Add(new Use("PROCESS"));
      All.Add(new Use("USE1"));
      All.Add(new Use("USE2"));
      All.Add(new Use("USE3"));
      All.Add(new Use("NONE"));
    }
  }
}
