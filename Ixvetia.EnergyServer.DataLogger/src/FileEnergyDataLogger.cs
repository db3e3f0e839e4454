/*
 * Records the energy samples of one publication job into a header file and a data file under the
 * static Path, and hands each finished pair on to DestinationPath. The caller supplies the job,
 * the filter and the transfer cycle, then calls Initialize(LocalServer) before Start, because
 * Start, Write, Update and Backup read _localServer and the repositories that Start creates. The
 * header lists each enabled variable the filter accepts, with a position index, and Write turns
 * each sample into a value tagged with that index. HasChanged tells the caller whether to Backup
 * (move the files and raise OnBackupFile) or Update (extend the header). Write, Stop, Update, the
 * file move and the re-creation in Backup each lock on the instance.
 */
using Ixvetia.EnergyServer.Framework;
using Ixvetia.EnergyServer.Infrastructure;
using Ixvetia.EnergyServer.Infrastructure.Repository;
using Ixvetia.EnergyServer.Model;
using Ixvetia.Framework.Core;
using Ixvetia.Framework.Extension;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Ixvetia.EnergyServer.Infrastructure.Trigger;
using log4net;
using Ixvetia.EnergyServer.Infrastructure.Event;
using Devices = Ixvetia.EnergyServer.Infrastructure.Repository.DataLoggerRepository;

namespace Ixvetia.EnergyServer.DataLogger
{
    internal class FileEnergyDataLogger : IEnergyDataLogger, IDisposable
    {
        #region private field

        private static ILog _logger = LogManager.GetLogger(typeof(FileEnergyDataLogger));

        private System.IO.StreamWriter _writer = null;

        /// <summary>
        /// True once CreateFiles has found at least one variable and built both files; while it is
        /// false, Write and Update try to create them again.
        /// </summary>
        private bool _started = false;

        private LocalServer _localServer;

        /// <summary>
        /// The LocalServer that was current when the files were last created. It is compared by
        /// name and site name with _localServer to detect a server change, and it is reported in
        /// the backup event.
        /// </summary>
        private LocalServer _inProgressServer;

        private HeaderFileRepository _headerFile;

        private DataFileRepository _dataFile;

        private JobRemoteServerPublicationDataType _job;

        /// <summary>
        /// Transfer cycle passed on in each backup event; set by the constructor and replaced by
        /// Initialize(Trigger) for cron triggers.
        /// </summary>
        private TimeSpan _transfertCycle;

        /// <summary>
        /// Decides which variables belong to this job; Contains and every variable selection in
        /// this class go through it.
        /// </summary>
        private Func<Variable , bool> _filter;

        #region IEnergyDataLogger Members

        /// <summary>
        /// Raised by MoveFiles after at least one of the two files was moved. The moved names are
        /// carried in the event: null for a file that was not moved because the data file held no
        /// data, and empty for a file whose move failed.
        /// </summary>
        public event EventHandler<EventArgs<BackupFileEvent>> OnBackupFile;

        #endregion


        #endregion

        #region public properties
        
        /// <summary>
        /// Shared by all instances: the folder that receives moved files, each with a timestamp
        /// suffix.
        /// </summary>
        public static string DestinationPath { get; set; }

        /// <summary>
        /// Shared by all instances: the folder for the working header and data files. It must be
        /// set before Start, which builds both file names from it.
        /// </summary>
        public static string Path { get; set; }

        #endregion

        #region accessors IEnergyDataLogger

        public JobRemoteServerPublicationDataType Job
        {
            get { return _job; }
        }

        #endregion

        #region method IEnergyDataLogger

        /// <summary>
        /// Replaces only the job; the repositories keep the file names built from the earlier job's
        /// DataPublication until Start runs again.
        /// </summary>
        public void Initialize(JobRemoteServerPublicationDataType job)
        {
            _job = job;
        }

        /// <summary>
        /// Only a TriggerCron changes _transfertCycle, taking the span its cron expression converts
        /// to; any other trigger keeps the current cycle.
        /// </summary>
        public void Initialize(Trigger trigger)
        {
            TriggerCron triggerCron = trigger as TriggerCron;
            if (triggerCron != null)
            {
                var cron = new CronExpression(triggerCron.Expression);
                _transfertCycle = cron.ToTimeSpan();
            }
        }

        /// <summary>
        /// Needs Start and Initialize(LocalServer) first. The checks run in priority order: a
        /// server change, then an unequal job, each giving Backup; otherwise the header decides
        /// from energy data built now from the variables. A last check asks for Update when the
        /// header found nothing, the header file is missing from disk and some enabled variable
        /// exists; that check counts every enabled variable, not only those the filter accepts.
        /// </summary>
        public ChangeStates HasChanged(JobRemoteServerPublicationDataType job , IList<Variable> variables)
        {
            ChangeStates result = ChangeStates.None;

            //if the server configuration has changed the new logs must be created.
            if (ServerConfigurationChanged())
            {
                result = ChangeStates.Backup;
            }
            else
            {
                //if the job has changed the new logs must be created.
                if (!_job.Equals(job))
                {
                    result = ChangeStates.Backup;
                    _logger.DebugFormat("HasChanged::Job has changed::ChangeStates={0}" , result);
                }
                else
                {
                    //if the data collected has changed the new logs must be created.
                    List<EnergyData> energyDataList = variables
                        .Where(item => this._filter.Invoke(item))
                        .Where(item => !item.Disabled)
                        .Select(item => CreateEneryData(_localServer.SiteName, _localServer.Name, item))
                        .Where(item => item != null)
                        .ToList();
                    // Variables whose device is unknown, or whose key cannot be built, become null
                    // and are dropped before the comparison, so they never cause a change.
                    result = _headerFile.HasChanged(energyDataList);

                    //if the file is empty and data are available, it will be updated.
                    if (result == ChangeStates.None &&
                        variables != null &&
                        variables.Any(item => !item.Disabled) &&
                        _headerFile?.Exist() == false)
                    {
                        result = ChangeStates.Update;
                    }

                    _logger.DebugFormat("HasChanged::Data has changed::ChangeStates={0}" , result);
                }
            }
            return result;
           
        }
          
        /// <summary>
        /// Releases only _writer; the header and data repositories are released by Stop and by the
        /// file move in MoveFiles.
        /// </summary>
        public void Dispose()
        {
            if (_writer != null)
            {
                _writer.Dispose();
                _writer = null;
            }            
        }

        #endregion

        #region constructor

        /// <summary>
        /// Nothing is opened here; Initialize(LocalServer) and Start must follow before samples can
        /// be written.
        /// </summary>
        public FileEnergyDataLogger(JobRemoteServerPublicationDataType job , TimeSpan transfertCycle , Func<Variable , bool> filter)
        {
            _logger.DebugFormat("ctor FileEnergyDataLogger::Job={0}", job);
            _job = job;
            _transfertCycle = transfertCycle;
            _filter = filter;
        }

        #endregion

        #region method IEnergyDataLogger

        /// <summary>
        /// Membership depends on the filter alone; callers check Disabled separately.
        /// </summary>
        public bool Contains(Variable variable)
        {
            return _filter.Invoke(variable);
        }

        public void Initialize(LocalServer server)
        {
            _localServer = server;
        }

        /// <summary>
        /// Files left by an earlier run are backed up first; then the files of this run are
        /// created, if any variable belongs to the job.
        /// </summary>
        public void Start()
        {
            // Both file names come from Path and the job's DataPublication; for example, a
            // LoadCurve job with Path P uses P\LoadCurve.header.
            _headerFile = new HeaderFileRepository(Path, _job.DataPublication);
            _dataFile = new DataFileRepository(Path, _job.DataPublication);
            // Moves any files left by an earlier run aside first, but only when the data file
            // holds data, so that CreateFiles can rebuild the header from scratch.
            MoveFiles(false);
            _started = CreateFiles(_localServer.SiteName, _localServer.Name);
        }

        public void Stop()
        {
            lock (this)
            {
                // After both repositories are disposed, _started is false, so the next Write
                // recreates the files through CreateFiles.
                _dataFile.Dispose();
                _headerFile.Dispose();
                _started = false;
            }
        }

        public void Write(EventEnergyDataCollection eventEnergyDataCollection)
        {
            lock (this)
            {
                if (!_started)
                {
                    // Creates the files lazily when Start found no variables or Stop has run;
                    // while no variable belongs to the job, the sample is dropped without a
                    // message.
                    _started = CreateFiles(_localServer.SiteName, _localServer.Name);
                }
                if (_started)
                {
                    // Values are written before the timestamps are stored, and both steps run
                    // under the lock, so Stop or Update cannot interleave with them.
                    BackupEnergyData(eventEnergyDataCollection);
                    BackupLastSamplesTimestamp(eventEnergyDataCollection.Payload.ToList());
                }
            }
        }

        /// <summary>
        /// Hands the files written so far on (OnBackupFile) and starts new ones under the current
        /// local server.
        /// </summary>
        public void Backup()
        {
            // Runs outside this lock: MoveFiles takes the lock itself for the move and raises the
            // event outside it.
            MoveFiles(true);
            lock (this)
            {
                // The files are recreated under the current _localServer, which also becomes
                // _inProgressServer, so ServerConfigurationChanged is false again afterwards.
                _started = CreateFiles(_localServer.SiteName, _localServer.Name);
            }
        }

        /// <summary>
        /// Adds the new variables of the job to the header; without files yet, creates them.
        /// </summary>
        public void Update(IList<Variable> list)
        {
            lock (this)
            {
                if (!_started)
                {
                    // CreateFiles rebuilds the header from all enabled job variables in the device
                    // repository, so the list argument plays no part in this branch.
                    _started = CreateFiles(_localServer.SiteName, _localServer.Name);
                }
                else
                {
                    // Only enabled job variables with a buildable key are passed on; the header
                    // keeps its existing indexes and appends the new entries.
                    _headerFile.Update(list.Where(Contains)
                        .Where(item => !item.Disabled)
                        .Select(item => CreateEneryData(_localServer.SiteName, _localServer.Name, item))
                        .Where(item => item != null)
                        .ToList());
                }
            }
        }
        #endregion

        #region private method

        bool ServerConfigurationChanged()
        {
            // Before any files exist, _inProgressServer is null, so this returns true unless both
            // names of the local server are null. After CreateFiles both fields hold the same
            // reference, so a change is seen only once Initialize(LocalServer) supplies an object
            // whose names differ.
            return _inProgressServer?.Name != _localServer.Name ||
                   _inProgressServer?.SiteName != _localServer.SiteName;
        }

        private void CreateHeaderRepository(string siteId, string serverId)
        {         
            // Initialize clears the items and restarts the indexes at 0; Close then Open recreates
            // the file empty (FileMode.Create) before the new list is written.
            _headerFile.Initialize(siteId, serverId);
            _headerFile.Close();
            _headerFile.Open();   
            
            // Indexes follow the enumeration order of the repository's variables. A variable whose
            // EnergyData is null is ignored by Add and takes no index, so three accepted
            // variables, the second lacking a device, get indexes 0 and 1.
            foreach (var item in Devices.Instance.Variables.Values
                .ToList()
                .Where(item => !item.Disabled)
                .Where(item => Contains(item)))
            {
                EnergyData energyData = CreateEneryData(siteId, serverId, item);

                _headerFile.Add(energyData);
            }
            
            // Flush writes the whole list as JSON in one step; the file stays closed afterwards
            // until a later Update rewrites it.
            _headerFile.Flush();
            _headerFile.Close();            
        }

        private void CreateDataRepository()
        {
            _dataFile.Reopen();
        }

        private static EnergyData CreateEneryData(string siteId, string serverId, Variable variable)
        {
            // Returns null when the device is not found, the key is empty or any step throws;
            // every caller filters these nulls out.
            EnergyData result = null;
            try
            {
                Device device;
                if (Devices.Instance.Devices.TryGetValue(variable.ValueProvider.IdDevice, out device))
                {
                    string dataKey = CreateDataKey(siteId, serverId, variable, device, variable.ValueProvider);
                    if (!dataKey.IsNullOrEmpty())
                    {
                        result = new EnergyData(dataKey,variable, device);
                    }
                }
                else
                {
                    _logger.ErrorFormat("Unable to find the device::Variable={0}::DeviceId={1}", variable.Name, variable.ValueProvider.IdDevice);
                }

            }
            catch (Exception exception)
            {
                _logger.Error("Unable to create the EnergyData", exception);
            }
            return result;
        }

        /// <summary>
        /// Create the unique key for the energy data. 
        /// The key for the measuring point ras snmp = siteID|serverID|DeviceKey|VariableType|OID  
        /// The key for the generic modbus measuring point without service = siteID|serverID|DeviceKey|Load|VariableType|IdService|Address
        /// The key for the other measuring points = siteID|serverID|DeviceKey|MeasuringPointIndex|VariableType|IdService|ServiceIndex
        /// </summary>
        private static string CreateDataKey(string siteId, string serverId, Variable variable, Device device, MeasuringPointRas valueProvider)
        {
            // Every part is formatted with the invariant culture; if formatting throws, the result
            // stays empty, which CreateEneryData treats as no key.
            string result = string.Empty;
            MeasuringPointRasSnmp snmpValueProvider = valueProvider as MeasuringPointRasSnmp;
            try
            {
                if (snmpValueProvider != null)
                {
                    result = string.Format(CultureInfo.InvariantCulture,
                        "{0}|{1}|{2}|{3}|{4}",
                        siteId,
                        serverId,
                        device.Key,
                        variable.Type,
                        snmpValueProvider.OID);
                }
                else if (variable.ValueProvider.IdService == 0 && valueProvider is MeasuringPointRasModbusGeneric)
                {
                    // The address is written in lowercase hexadecimal, so an integer address of
                    // 255 appears as ff in the last field.
                    result = string.Format(CultureInfo.InvariantCulture,
                        "{0}|{1}|{2}|{3}|{4}|{5}|{6:x}",
                        siteId,
                        serverId,
                        device.Key,
                        variable.ValueProvider.Load,
                        variable.Type,
                        variable.ValueProvider.IdService,
                        ((MeasuringPointRasModbusGeneric)valueProvider).Address);     
                }
                else 
                {
                    // Digital and alarm variables end with their alarm or state id from
                    // VariableServiceIndex; any other variable ends with 0.
                    int mpIndex = valueProvider.MeasuringPointIndex();
                    result = string.Format(CultureInfo.InvariantCulture,
                        "{0}|{1}|{2}|{3}|{4}|{5}|{6}",
                        siteId,
                        serverId,
                        device.Key,
                        mpIndex,
                        variable.Type,
                        variable.ValueProvider.IdService,
                        VariableServiceIndex(variable));
                }
            }
            catch (Exception exception)
            {
                _logger.Error("Unable to create the data key", exception);
            }

            return result;
        }

        /// <summary>
        /// Looks for an alarm trigger on a digital variable first, then on an alarm variable. An
        /// AlarmTrigger yields IdAlarm, a StateAlarmTrigger yields IdState, and any other case
        /// yields "0".
        /// </summary>
        private static string VariableServiceIndex(Variable variable)
        {
            //The service index is used by the alarms configuration.
            var alarmConfigurationTrigger = (variable as VariableDigital)
                                            .Maybe(item => item.AlarmTrigger);
            if (alarmConfigurationTrigger == null)
            {
                alarmConfigurationTrigger = (variable as VariableAlarm)
                    .Maybe(item => item.AlarmTrigger);
            }

            var result = (alarmConfigurationTrigger as AlarmTrigger)
                             .Maybe(item=>item.IdAlarm) ??
                         (alarmConfigurationTrigger as StateAlarmTrigger)
                             .Maybe(item => item.IdState);
            return result ?? "0";
        }

        /// <summary>
        /// Create the header file and the data file if needed.
        /// </summary>
        private bool CreateFiles(string siteId, string serverId)
        {
            bool result = false;
            //if at least one variable is available for the file
            List<Variable> variables = Devices.Instance.Variables.Values
                                               .Where(item => !item.Disabled)
                                               .Where(Contains)
                                               .ToList();

            // With no enabled variable accepted by the filter, nothing is created and false is
            // returned. Otherwise the data file is reopened before the header is rebuilt, and the
            // current server is recorded as the owner of these files.
            if (variables.Count() != 0)
            {
                _logger.DebugFormat("CreateFile::File={0}",_job.DataPublication);
                CreateDataRepository();
                CreateHeaderRepository(siteId, serverId);

                _inProgressServer = _localServer;
                result = true;
            }
            else
            {
                _logger.DebugFormat("CreateFile::Empty file::File={0}" , _job.DataPublication);
            }
            return result;
        }


        bool MoveFiles(bool force)
        {
            bool result = false;

            var timestamp = DateTime.Now;
            string newHeaderFileName = null;
            string newDataFileName = null;
            lock (this)
            {
                // Does nothing when the data file holds no data, so an empty run leaves its header
                // in place and raises no event. Otherwise both files are disposed and moved with
                // the same timestamp suffix, so each pair can be matched by name.
                if (_dataFile.HasData())
                {
                    string fileName = _dataFile.FileName;
                    timestamp = DateTime.Now;
                    _dataFile.Dispose();
                    newDataFileName = MoveFile(fileName, timestamp);

                    fileName = _headerFile.FileName;
                    _headerFile.Dispose();
                    newHeaderFileName = MoveFile(fileName, timestamp);
                }
            }

            if (!string.IsNullOrEmpty(newHeaderFileName) || !string.IsNullOrEmpty(newDataFileName))
            {
                // Raised outside the lock. It reports the server the files were created under,
                // falling back to _localServer when none was recorded.
                OnBackupFile.Raise(this, new EventArgs<BackupFileEvent>(new BackupFileEvent(newHeaderFileName,
                    newDataFileName,
                    _job.DataPublication,
                    _job.DataAggregation,
                    _transfertCycle,
                    _inProgressServer ?? _localServer)));
            }
            return result;
        }

        string MoveFile(string sourceFileName , DateTime timestamp)
        {
            // Fourteen digits in local time: a four-digit year, then two-digit month, day, hour,
            // minute and second.
            string date = string.Format("{0:0000}{1:00}{2:00}{3:00}{4:00}{5:00}",timestamp.Year, timestamp.Month, timestamp.Day, timestamp.Hour, timestamp.Minute, timestamp.Second);
            // Only the last path segment is kept, split on either slash: P\LoadCurve.header
            // becomes DestinationPath\LoadCurve.header_ followed by the fourteen digits.
            string result = string.Format("{0}\\{1}_{2}",DestinationPath, sourceFileName.Split('\\', '/').Last(), date);

            _logger.DebugFormat("Move file::Source={0}::Destination={1}" , sourceFileName , result);
            try
            {             
                System.IO.File.Move(sourceFileName, result);
            }
            catch (Exception exception)
            {
                _logger.ErrorFormat("Unable to move the file '{0}' to '{1}'. {2}", sourceFileName, result, exception.Message);
                _logger.Debug("=>" , exception);
                // The empty string tells MoveFiles, and through it the event, that this file was
                // not moved.
                result = string.Empty;
            }

            return result;
        }

        /// <summary>
        /// Write energy data
        /// </summary>
        /// <param name="eventEnergyDataCollection"></param>
        private void BackupEnergyData(EventEnergyDataCollection eventEnergyDataCollection)
        {
            //the measuring point timeout in the measuring point ras and the device must be greater than the data logger cycle.
            var list = eventEnergyDataCollection.Payload.Select(eventEnergyData =>
                {
                    EnergyDataValue energyDataValue = null;
                    // The variable's Id is matched against the header items' ExternalId. For
                    // example, a header entry with ExternalId v7 at index 3 turns a sample of
                    // variable v7 into a value with index 3, and a value of 1.5 is written as 1.5
                    // whatever the thread culture.
                    int? index = _headerFile.FindIndex(eventEnergyData.Variable.Maybe(item=>item.Id));
                    if (index != null)
                    {
                        energyDataValue = new EnergyDataValue((int)index,
                            eventEnergyData.TimeStamp,
                            Convert.ToString(eventEnergyData.Value, CultureInfo.InvariantCulture),
                            eventEnergyData.Quality);
                    }
                    else
                    {
                        var message = "Unable to find the variable";
                        if (eventEnergyData.Variable != null)
                        {
                            message = string.Format("{0} '{1}' ['{2}'] of type '{3}' for the device '{4}' in the file header '{5}'",
                                                message,
                                                eventEnergyData.Variable.Name,
                                                eventEnergyData.Variable.Id,
                                                eventEnergyData.Variable.Type,
                                                eventEnergyData.Device,
                                                _headerFile.FileName);
                        }
                        // Samples whose variable is missing from the header are logged and left
                        // out; the remaining samples are still written.
                        _logger.Error(message);
                    }

                    return energyDataValue;
                })
                .Where(eventEnergyData => eventEnergyData != null)
                .ToList();
      
           _dataFile.Write(list);           
        }


        /// <summary>
        /// For the DataPublication = Immediate  we store the time stamp of each energy data.
        /// </summary>
        /// <param name="energyData"></param>
        private void BackupLastSamplesTimestamp(List<Infrastructure.Event.EnergyData> energyData)
        {
            // Keeps one timestamp per key: when several samples share a key, the one last in
            // payload order wins, even if an earlier sample is newer.
            IDictionary<string , DateTime> pairs = energyData.GroupBy((item => item.Key))
                .Select(item => item.Last())
                .ToDictionary(item => item.Key , item => item.TimeStamp);

            // Only LoadCurve jobs pass the timestamps on; for other publication types the
            // dictionary is built and then dropped.
            if (_job.DataPublication == DataPublicationType.LoadCurve)
                TimestampRepository.Instance.Update(pairs);
        }

        #endregion   
    }
}
