/*
 * Holds the concentrator's device topology and device definitions, loads them from two XML files,
 * and writes the topology back to disk after a short delay. Deserialize builds a fresh
 * configuration: the topology file is optional, but a missing definitions file throws
 * ConcCfgException. StoreConfiguration keeps one one-shot timer per target file, so a burst of
 * calls produces a single write. When the timer fires, StoreConfigurationInternal takes the same
 * lock as Clear. It writes only Topology, wrapped in ConcDeviceNetwork, first to a temporary file
 * and then swaps that file in with a backup.
 */
namespace Rennetix.Concentrator
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Timers;
    using System.Xml;
    using System.Xml.Serialization;
    using Rennetix.DCSDataAccessLayer.Model;
    using Rennetix.Device;
    using Rennetix.DriverEther;
    using Rennetix.DriverSerial;
    using Rennetix.ProtocolCommand;
    using Rennetix.ProtocolModBus;
    using Rennetix.ProtocolSNMP;
    using Rennetix.Services.Exception;

    /// <summary>
    /// <para>
    /// note: The use of the log4net library and the definition of common
    /// logger names or tags is described in the IXVETIA-DCS-Concentrator document
    /// </para>
    /// <para>Main config of Concentrator which aggregated two main component :</para>
    /// <list>
    /// <item>- Network : All device configured in the network</item>
    /// <item>- DevDefs : All alarm associated to a type of device</item>
    /// </list>
    /// </summary>
    [Serializable]
    public class ConcentratorDeviceCfg
    {
        #region fields

        /// <summary>
        ///  temporary filename
        /// </summary>
        public const string TEMPORARY_FILENAME = "topologyTmp.xml";

        /// <summary>
        /// file backup interval in ms
        /// </summary>
        private static int FILE_BACKUP_INTERVAL = 2000;

        /// <summary>
        /// Object for locking
        /// </summary>
        private object lockObject = new object();

        [XmlIgnore]
        private static log4net.ILog m_Log = log4net.LogManager.GetLogger(typeof(ConcentratorDeviceCfg));

        /// <summary>
        /// logger to notify events/alarm to UeM/MonoHost
        /// </summary>
        [XmlIgnore]
        private static log4net.ILog _loggerConfiguration = log4net.LogManager.GetLogger("Ixvetia.DCS.Configuration");
        /// <summary>
        /// One timer per target file name, created on first use by StoreConfiguration and reused
        /// after that; timers are never removed from the dictionary.
        /// </summary>
        [XmlIgnore]
        private Dictionary<string, Timer> _storeTimers;
        #endregion fields

        /// <summary>
        /// initializes a new instance of the <see cref="ConcentratorDeviceCfg"/> class.
        /// </summary>
        public ConcentratorDeviceCfg()
        {
            // Both parts start non-null, so Clear works at once and Deserialize can fall back to
            // the empty DevDefs.
            this.Topology = new DevicesConfigs();
            this.DevDefs = new DevicesDefinitions();
            this._storeTimers = new Dictionary<string, Timer>();
        }


        /// <summary>
        /// Gets or sets Topology
        /// List Device to connect retrieve with a specific protocol with a specific driver (BusV2, Modulonet, modbus_tcp)
        /// </summary>
        public DevicesConfigs Topology { get; set; }

        /// <summary>
        /// Gets or sets DevDefs
        /// All alarm associated to a type of device
        /// </summary>
        public DevicesDefinitions DevDefs { get; set; }

        /// <summary>
        /// Empties the lists in place, keeping the same objects, under the lock that a timer-driven
        /// store also takes, so a store never serializes a list that is half cleared.
        /// </summary>
        public void Clear()
        {
            lock (this.lockObject)
            {
                this.Topology.DevCfgList.Clear();
                this.DevDefs.DeviceTypes.Clear();
            }
        }

        /// <summary>
        /// Extra types handed to XmlSerializer for the definitions file; a new array is built on
        /// each read.
        /// </summary>
        private static Type[] ExtraTypesDevDefs
        {
            get
            {
                return new Type[]
                {
                    typeof(DevicesDefinitions), typeof(List<DeviceDefinition>), typeof(DeviceCoupledTrapAlarmAvailable), typeof(DeviceAlarmsAvailable),
                };
            }
        }

        /// <summary>
        /// Concrete driver, protocol and device config types that Topology may hold; XmlSerializer
        /// can only read or write derived types it was told about, so a new config class must be
        /// added here.
        /// </summary>
        private static Type[] ExtraTypesNetwork
        {
            get
            {
                return new Type[]
                {
                    typeof(DriverSerialCfg),
                    typeof(DriverEtherCfg),
                    typeof(ProtocolModBusCfg),
                    typeof(DeviceConfig),
                    typeof(ProtocolSNMPCfg),
                    typeof(DriverEtherSNMPCfg),
                    typeof(ProtocolCommandCfg),
                };
            }
        }

        /// <summary>
        /// Writes Topology, wrapped in ConcDeviceNetwork, to the given path; returns true on
        /// success, or logs the exception and returns false.
        /// </summary>
        private bool Serialize(string networkFileName)
        {
            bool result = false;

            TextWriter writerNetwork = null;

            try
            {
                XmlSerializer serialiserNetwork = new XmlSerializer(typeof(ConcDeviceNetwork), ExtraTypesNetwork);

                // StreamWriter creates the file or truncates an existing one, so a failure after
                // this point can leave the target partly written.
                writerNetwork = new StreamWriter(networkFileName);

                ConcDeviceNetwork confNetwork = new ConcDeviceNetwork();
                confNetwork.Topology = this.Topology;

                _loggerConfiguration.Info(
                    $"Serialize the configuration::File={networkFileName}::Devices={confNetwork?.Topology?.DevCfgList.Count}");

                serialiserNetwork.Serialize(writerNetwork, confNetwork);
                writerNetwork.Close();
                writerNetwork.Dispose();

                result = true;
            }
            catch (Exception ex)
            {
                _loggerConfiguration.Error(
                    $"Unable to serialize the configuration::File={networkFileName}::Exception={ex}");

                if (writerNetwork != null)
                {
                    writerNetwork.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// Example: with both files present, the topology and definitions come from disk; with only
        /// the definitions file, Topology stays empty; with no definitions file, it throws even if
        /// the topology loaded.
        /// </summary>
        public static ConcentratorDeviceCfg Deserialize(string networkFilename, string deviceDefFileName)
        {
            ConcentratorDeviceCfg cfg = new ConcentratorDeviceCfg();

            if (File.Exists(networkFilename))
            {
                var confNetwork = Deserialize<ConcDeviceNetwork>(networkFilename, ExtraTypesNetwork);

                if (confNetwork != null)
                {
                    cfg.Topology = confNetwork.Topology;
                }
            }

            if (File.Exists(deviceDefFileName))
            {
                // A definitions file that exists but fails to parse keeps the empty DevDefs rather
                // than nulling the property.
                cfg.DevDefs = Deserialize<DevicesDefinitions>(deviceDefFileName, ExtraTypesDevDefs) ?? cfg.DevDefs;
            }
            else
            {
                throw new ConcCfgException(string.Format(
                    CultureInfo.InvariantCulture,
                    "{0} file doesn't exist or was not found by the concentrator!",
                    deviceDefFileName));
            }

            return cfg;
        }

        /// <summary>
        /// Returns null, since T is a class, when the file cannot be opened or parsed; the error is
        /// logged, not rethrown. Null entries are dropped from extraTypes before the serializer is
        /// built.
        /// </summary>
        private static T Deserialize<T>(string fileName, Type[] extraTypes) where T : class
        {
            FileStream fileStream = null;
            T data = default(T);

            try
            {
                // FileShare.Read still lets other readers open the file while it is being parsed.
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                var dataSerializer =
                    new XmlSerializer(typeof(T), extraTypes.Where(item => item != null).ToArray());
                data = (T)dataSerializer.Deserialize(fileStream);
                fileStream.Close();
            }
            catch (Exception ex)
            {
                m_Log.Error(
                    $"Impossible to Deserialize this configuration::File={fileName}", ex);
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }

            return data;
        }

        /// <summary>
        /// Debounces writes: each call restarts a 2000 ms countdown for this file. Example: calls
        /// at t=0 and t=1500 ms give one write at about t=3500 ms.
        /// </summary>
        public void StoreConfiguration(string fileName)
        {
            _loggerConfiguration.Info(
                    $"Store device configuration::Delay={FILE_BACKUP_INTERVAL}::Devices={this.DevDefs.DeviceTypes.Count}");

            Timer storeTimer;

            if (!this._storeTimers.ContainsKey(fileName))
            {
                storeTimer = new Timer(FILE_BACKUP_INTERVAL);
                this._storeTimers.Add(fileName, storeTimer);
                // The handler captures fileName and runs on a System.Timers thread, not on the
                // caller's thread.
                storeTimer.Elapsed += (object sender, ElapsedEventArgs e) =>
                    {
                        this.StoreConfigurationInternal(fileName);
                    };
                // AutoReset off makes the timer fire once for each Start rather than every
                // interval.
                storeTimer.AutoReset = false;
            }
            else
            {
                storeTimer = this._storeTimers[fileName];
            }

            // Stop before Start resets the countdown when the timer is already running.
            storeTimer.Stop();
            storeTimer.Start();
        }

        /// <summary>
        /// Runs on the timer thread; the result is only logged, since the Elapsed handler discards
        /// it.
        /// </summary>
        private bool StoreConfigurationInternal(string filename)
        {
            bool result = false;

            lock (this.lockObject)
            {
                _loggerConfiguration.Info(
                    $"Execute store configuration file::File={filename}");

                if (File.Exists(filename))
                {
                    // The new content goes to a temporary file first, so a failed serialization
                    // leaves the existing file untouched. This relative name resolves against the
                    // process's current directory.
                    if (Serialize(TEMPORARY_FILENAME))
                    {
                        try
                        {
                            // The temporary file's contents replace filename, and the previous
                            // version is kept as filename.backup.
                            File.Replace(TEMPORARY_FILENAME, filename, filename + ".backup", false);
                            result = true;

                            _loggerConfiguration.Info(
                                $"Store configuration file done::File={filename}");
                        }
                        catch (Exception ex)
                        {
                            _loggerConfiguration.Error(
                                $"Unable to store the configuration file::File={filename}::Exception={ex}");
                        }
                    }
                }
                else
                {
                    // With no existing file there is nothing to back up, so the first store writes
                    // the target directly.
                    result = Serialize(filename);
                }
            }

            return result;
        }
    }

    /// <summary>
    /// For uut extra class
    /// </summary>
    [Serializable]
    public class ConcDeviceNetwork
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConcDeviceNetwork"/> class.
        /// </summary>
        public ConcDeviceNetwork()
        {
            // Starts with an empty topology so a new instance never holds a null Topology.
            this.Topology = new DevicesConfigs();
        }

        /// <summary>
        /// Gets or sets list of device connexion + driver + protocol
        /// </summary>
        [XmlElement(ElementName = "Topology")]
        public DevicesConfigs Topology { get; set; }

        #region Methods

        #region Public

        /// <summary>
        /// Clear Topology
        /// </summary>
        public void Clear()
        {
            this.Topology.Clear();
        }

        #endregion Public

        #endregion Methods
    }
}
