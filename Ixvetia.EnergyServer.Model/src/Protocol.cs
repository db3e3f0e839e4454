/*
 * Abstract base for device protocol parameter sets, exchanged polymorphically. KnownType makes the
 * serializer call GetKnownTypes, which returns the type list computed once into a static field.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Common.Misc.Extensions;


namespace Ixvetia.EnergyServer.Model
{
  [DataContract]
  [KnownType("GetKnownTypes")]
  public abstract class Protocol
  {
    #region Private Fields

    private static IList<Type> s_knownsTypes = typeof(Protocol).GetKnownTypes();
    #endregion

    #region Constructor

    protected Protocol()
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
  }
}
