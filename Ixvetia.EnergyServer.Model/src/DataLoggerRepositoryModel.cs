using System.Collections.Generic;

namespace Ixvetia.EnergyServer.Model
{
  /// <summary>
  /// Class representing the contract between the ui and the DataModelService for the sync model operation
  /// </summary>
  public class DataLoggerRepositoryModel
  {
    /// <summary>
    /// Version number of the system model
    /// </summary>
    public string ModelVersion { get; set; }

    /// <summary>
    /// Connector Property
    /// </summary>
    public Connector Connector { get; set; }

    /// <summary>
    /// List of devices Property.
    /// </summary>
    public IList<Device> Devices { get; set; }

    /// <summary>
    /// List of system variables Property
    /// </summary>
    public IList<Variable> Variables { get; set; }

    /// <summary>
    /// List of schedulers
    /// </summary>
    public IList<Scheduler> Schedulers { get; set; }

    /// <summary>
    /// List of remote servers
    /// </summary>
    public IList<RemoteServer> RemoteServers { get; set; }

    /// <summary>
    /// Local server
    /// </summary>
    public LocalServer Server { get; set; }

    /// <summary>
    /// Configuration options
    /// </summary>
    public ConfigurationOptions Options { get; set; }

    /// <summary>
    /// Representation of the SMTP contained in the database
    /// </summary>
    public SMTPServer SMTPServer { get; set; }
  }
}
