/*
 * Abstract base for alarm trigger conditions that the DataContractSerializer exchanges
 * polymorphically. The KnownType attribute makes the serializer call GetKnownTypes, which returns
 * a type list built once, and each derived trigger supplies its own Copy.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.EnergyServer.Model;
using Ixvetia.Common.Misc.Extensions;


namespace Ixvetia.EnergyServer.Model
{
  [DataContract]
  [KnownType("GetKnownTypes")]
  public abstract class AlarmConfigurationTrigger
  {
    #region Private Fields

    /// <summary>
    /// Filled once by the extension method during static initialization; GetKnownTypes hands back
    /// this same list on every call.
    /// </summary>
    private static IList<Type> s_knownsTypes = typeof (AlarmConfigurationTrigger).GetKnownTypes();
    #endregion

    #region Constructor

    protected AlarmConfigurationTrigger()
    {
    }

    #endregion

    #region Public method

    /// <summary>
    /// Get all known model type 
    /// </summary>
    /// <returns>List of types</returns>
    public static IEnumerable<Type> GetKnownTypes()
    {
      return s_knownsTypes;
    }
    #endregion

    public abstract object Copy();
  }
}
