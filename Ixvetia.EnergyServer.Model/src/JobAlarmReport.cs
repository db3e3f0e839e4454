using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  /// <summary>
  /// This data model is a representation of the job alarm 
  /// report parameters that will be passed to the job engine for scheduling.
  /// </summary>
  [DataContract]
  public class JobAlarmReport : Job
  {
    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public JobAlarmReport()
      : base()
    {
      // Starts with an empty recipient list, so adding needs no null check.
      Recipients = new List<string>();
    }

    public JobAlarmReport(JobAlarmReport model)
      : base(model)
    {
      // A new list holding the same recipient strings, so changes to one list do not show in the
      // other.
      Recipients = new List<string>(model.Recipients);
    }
    #endregion

    #region Properties
    /// <summary>
    /// Recipients Property
    /// </summary>
    [DataMember]
    public List<string> Recipients { get; set; }
    #endregion

    #region Public methods

    public override object Copy()
    {
      return new JobAlarmReport(this);
    }
    #endregion
  }
}
