using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.Common.Misc.Extensions;

namespace Ixvetia.EnergyServer.Model
{
  /// <summary>
  /// Abstract class common to all strongly typed model
  /// in EnergyServer 
  /// </summary>
  [DataContract]
  [KnownType("GetKnownTypes")]
  public abstract class BaseModel
  {
    #region Private fields

    /// <summary>
    /// list of all strong typed model that inherit from this class
    /// </summary>
    private static IList<Type> s_knownsTypes =  typeof (BaseModel).GetKnownTypes();
    #endregion

    #region Protected constructor

    /// <summary>
    /// Constructor
    /// </summary>
    protected BaseModel()
    {
      // Every new instance gets a fresh GUID string as its Id, so two models built in a row never
      // share an Id.
      Id = Guid.NewGuid().ToString();
      Name = string.Empty;
    }

    /// <summary>
    /// Copy Constructor
    /// </summary>
    protected BaseModel(BaseModel model)
    {
      // A copy also gets a new Id rather than the source's, so the copy and its source can be told
      // apart by Id.
      Id = Guid.NewGuid().ToString();
      Name = model.Name;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Id Property
    /// </summary>
    [DataMember]
    public string Id { get; set; }

    /// <summary>
    /// Name Property
    /// </summary>
    [DataMember (IsRequired = false,  EmitDefaultValue = false)]
    public string Name { get; set; }

    #endregion

    #region Public methods
    /// <summary>
    /// Override of the virtual <see cref="ToString"/> method
    /// </summary>
    /// <returns>representative string of the current object</returns>
    public override string ToString()
    {
      return Name;
    }

    /// <summary>
    /// Each concrete model returns its own copy; callers cast the returned object back to the type
    /// they need.
    /// </summary>
    public abstract object Copy();

    /// <summary>
    /// Named in the KnownType attribute, so the data contract serializer calls it to learn which
    /// derived types may appear where a BaseModel is declared.
    /// </summary>
    public static IEnumerable<Type> GetKnownTypes()
    {
      return s_knownsTypes;    
    }
    #endregion
  }
}
