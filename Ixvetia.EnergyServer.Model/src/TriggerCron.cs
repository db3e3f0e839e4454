/*
 * A cron-expression trigger for the job engine. It adds an expression string to the base active
 * flag and copies through the base constructor chain. It compares by expression and active flag
 * and prints both.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  /// <summary>
  /// Represents a Cron trigger for the job engine
  /// </summary>
  [DataContract]
  public class TriggerCron : Trigger
  {
    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public TriggerCron()
      : base()
    {

    }

    /// <summary>
    /// Constructor
    /// </summary>
    public TriggerCron(string expression, bool isActive)
      : base(isActive)
    {
      // base(isActive) sets IsActive. The expression is stored as given, without parsing.
      Expression = expression;
    }

    public TriggerCron(TriggerCron model)
      : base(model)
    {
      Expression = model.Expression;
    }
    #endregion

    #region Properties
    /// <summary>
    /// Expression Property
    /// </summary>
    [DataMember]
    public string Expression { get; set; }
    #endregion

    #region Public methods

    public override object Copy()
    {
      return new TriggerCron(this);
    }

    public override bool Equals(object obj)
    {
      bool result = false;
      TriggerCron trigger = obj as TriggerCron;
      // Name and Id are ignored, so triggers with the same expression and IsActive are equal even
      // with different ids.
      if(trigger != null)
        result = Expression == trigger.Expression && IsActive == trigger.IsActive;

      return result;
    }

    public override string ToString()
    {
      // Bools print as True or False, e.g. "TriggerCron::IsActive=True::Expression=…", with the
      // runtime class name first.
      return String.Format("{0}::IsActive={1}::Expression={2}", 
                            GetType().Name, 
                            IsActive,
                            Expression);
    }

    #endregion
  }
}
