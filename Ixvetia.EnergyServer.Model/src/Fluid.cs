/*
 * A fixed catalogue of fluid keys. The static constructor fills Fluid.All once, before first use,
 * with sixteen entries in a set order. Each Fluid carries only its key string.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  /// <summary>
  /// Fluid
  /// </summary>
  public class Fluid
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public Fluid(string key)
    {
      Key = key;
    }

    /// <summary>
    /// Key Property
    /// </summary>
    [DataMember]
    public string Key { get; set; }

    /// <summary>
    /// A public static field, so every caller shares this one list and sees any change made to it.
    /// </summary>
    public static List<Fluid> All;
    static Fluid()
    {
      // Entries keep insertion order: All[0] is ELECEA+, All[12] is NONE and All[15] is FLUID3.
      All = new List<Fluid>();
      All.Add(new Fluid("ELECEA+"));
      All.Add(new Fluid("ELECEA-"));
      All.Add(new Fluid("ELECER+"));
      All.Add(new Fluid("ELECER-"));
      All.Add(new Fluid("ELECEAP"));
      All.Add(new Fluid("GAS"));
      All.Add(new Fluid("WATER"));
      All.Add(new Fluid("FUEL"));
      All.Add(new Fluid("AIR"));
      All.Add(new Fluid("STEAM"));
      All.Add(new Fluid("HWATERNET"));
      All.Add(new Fluid("FWATERNET"));
      All.Add(new Fluid("NONE"));
      All.Add(new Fluid("FLUID1"));
      All.Add(new Fluid("FLUID2"));
      All.Add(new Fluid("FLUID3"));

    }
  }
}
