using System;
using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  /// <summary>
  /// This data model is a representation of the job folder cleanup
  /// parameters that will be passed to the job engine for scheduling.
  /// </summary>
  [DataContract]
  public class JobFolderCleanUp : Job
  {
    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public JobFolderCleanUp()
      : base()
    {

    }

    /// <summary>
    /// Constructor
    /// </summary>
    public JobFolderCleanUp(string folder, TimeSpan backupTime, int minBackupFiles)
    {
      // Folder, retention time and minimum file count come straight from the arguments, with no
      // check on them.
      Folder = folder;
      BackupTime = backupTime;
      MinBackupFiles = minBackupFiles;
    }

    /// <summary>
    /// Copy Constructor
    /// </summary>
    public JobFolderCleanUp(JobFolderCleanUp model)
      : base(model)
    {
      // Copies the three serialized settings; GroupBy is not copied.
      Folder = model.Folder;
      BackupTime = model.BackupTime;
      MinBackupFiles = model.MinBackupFiles;
    }
    #endregion

    #region Properties

    /// <summary>
    /// Folder Property
    /// </summary>
    [DataMember]
    public string Folder { get; set; }

    /// <summary>
    /// BackupTime Property
    /// </summary>
    [DataMember]
    public TimeSpan BackupTime { get; set; }

    /// <summary>
    /// MinBackupFiles Property
    /// </summary>
    [DataMember]
    public int MinBackupFiles { get; set; }

    /// <summary>
    /// Not a DataMember, so this delegate is never serialized and is null after deserialization.
    /// </summary>
    public Func<string, string> GroupBy { get; set; }
    #endregion

    #region Public methods

    /// <summary>
    /// Returns a new JobFolderCleanUp built by the copy constructor.
    /// </summary>
    public override object Copy()
    {
      return new JobFolderCleanUp(this);
    }

    #endregion
  }
}
