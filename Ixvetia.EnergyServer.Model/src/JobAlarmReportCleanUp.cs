using System;
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  /// <summary>
  /// This data model is a representation of the job alarm report cleanup
  /// parameters that will be passed to the job engine for scheduling.
  /// </summary>
  [DataContract]
  public class JobAlarmReportCleanUp : Job
  {
    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public JobAlarmReportCleanUp()
      : base()
    {
    }

    /// <summary>
    /// Builds a cleanup job from a retention time and the minimum number of reports to keep.
    /// </summary>
    public JobAlarmReportCleanUp(TimeSpan backupTime, int minBackupReports)
    {
      BackupTime = backupTime;
      MinBackupReports = minBackupReports;
    }

    /// <summary>
    /// Copies the retention settings; the Id stays the one set for the new object.
    /// </summary>
    public JobAlarmReportCleanUp(JobAlarmReportCleanUp model)
      : base(model)
    {
      BackupTime = model.BackupTime;
      MinBackupReports = model.MinBackupReports;
    }
    #endregion

    #region Properties

    /// <summary>
    /// BackupTime Property
    /// </summary>
    [DataMember]
    public TimeSpan BackupTime { get; set; }

    /// <summary>
    /// MinBackupReports Property
    /// </summary>
    [DataMember]
    public int MinBackupReports { get; set; }
    #endregion

    #region Public methods
    /// <summary>
    /// Returns a new JobAlarmReportCleanUp with the same retention settings.
    /// </summary>
    public override object Copy()
    {
      return new JobAlarmReportCleanUp(this);
    }
    #endregion

  }
}
