/*
 * A fixed catalogue of measurement units, each pairing a key with its display symbol. The static
 * constructor fills Unit.All once with 26 entries in a set order. Only Key and Symbol are data
 * members.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  /// <summary>
  /// Unit
  /// </summary>
  [DataContract]
  public class Unit
  {
    /// <summary>
    /// The only instance constructor. The DataContractSerializer fills Key and Symbol from data
    /// members without calling it.
    /// </summary>
    public Unit(string key, string symbol)
    {
      Key = key;
      Symbol = symbol;
    }

    [DataMember]
    public string Key { get; set; }

    [DataMember]
    public string Symbol { get; set; }

    /// <summary>
    /// A public static field, so this single list is shared by every caller.
    /// </summary>
    public static List<Unit> All;
    static Unit()
    {
      // All[0] is Unit.Meter with "m", and All[25] is Unit.KiloVoltAmpereHour with "kVAh".
      All = new List<Unit>();
      All.Add(new Unit("Unit.Meter", "m"));
      All.Add(new Unit("Unit.Kilogram", "kg"));
      All.Add(new Unit("Unit.DegreeCelsius", "°C"));
      All.Add(new Unit("Unit.DegreeKelvin", "°K"));
      All.Add(new Unit("Unit.Joule", "J"));
      All.Add(new Unit("Unit.Megajoule", "MJ"));
      All.Add(new Unit("Unit.Bar", "bar"));
      All.Add(new Unit("Unit.CubicMeter", "m3"));
      All.Add(new Unit("Unit.NormoCubicMeter", "Nm3"));
      All.Add(new Unit("Unit.Hertz", "Hz"));
      All.Add(new Unit("Unit.Percent", "%"));
      All.Add(new Unit("Unit.Liter", "l"));
      All.Add(new Unit("Unit.Ampere", "A"));
      All.Add(new Unit("Unit.Volt", "V"));
      // Base and kilo forms are separate entries, e.g. "W" and "kW", with no conversion factor
      // stored.
      All.Add(new Unit("Unit.Watt", "W"));
      All.Add(new Unit("Unit.Kilowatt", "kW"));
      All.Add(new Unit("Unit.VoltAmpereReactance", "var"));
      All.Add(new Unit("Unit.KiloVoltAmpereReactance", "kvar"));
      All.Add(new Unit("Unit.VoltAmpere", "VA"));
      All.Add(new Unit("Unit.KiloVoltAmpere", "kVA"));
      All.Add(new Unit("Unit.WattHour", "Wh"));
      All.Add(new Unit("Unit.KiloWattHour", "kWh"));
      All.Add(new Unit("Unit.VoltAmpereReactanceHour", "varh"));
      All.Add(new Unit("Unit.KiloVoltAmpereReactancehour", "kvarh"));
      All.Add(new Unit("Unit.VoltAmpereHour", "VAh"));
      All.Add(new Unit("Unit.KiloVoltAmpereHour", "kVAh"));
    }
  }
}
