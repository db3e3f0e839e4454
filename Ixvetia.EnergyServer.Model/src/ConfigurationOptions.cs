using System.Runtime.Serialization;

namespace Ixvetia.EnergyServer.Model
{
  /// <summary>
  /// Options to consider when importing the configuration
  /// </summary>
  [DataContract]
  public class ConfigurationOptions
  {
    /// <summary>
    /// Get or set if the import is a complete restoration or only
    /// the job.
    /// </summary>
    [DataMember]
    public bool FullImport { get; set; }

    /// <summary>
    /// Get or set the trigger for the remote configuration
    /// file restoration
    /// </summary>
    [DataMember]
    public Trigger RemoteConfigurationFileTrigger { get; set; }
  }
}
