/*
 * Acts as the single entry point for moving local files into the outgoing folder, handing them to
 * the configured HTTP or FTP client, and downloading files. It also periodically prunes old files
 * from the outgoing LOG and DATA subfolders. Configure selects the remote client through
 * RemoteServerClientFactory and replaces the clean-up trigger, whose events drive both folder
 * clean-ups. Until a server is configured, uploads and downloads are only logged as errors,
 * although PutFiles still moves the files.
 */
using Ixvetia.EnergyServer.Infrastructure;
using Ixvetia.EnergyServer.Infrastructure.Trigger;
using Ixvetia.EnergyServer.Model;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Ixvetia.EnergyServer.ClientCommunication
{
    public class RemoteServerManager
    {
        #region Variables

        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(RemoteServerManager));
        /// <summary>
        /// Built eagerly, so the folder creation and the certificate validator start in the
        /// constructor run when the class is first used.
        /// </summary>
        private static RemoteServerManager _instance = new RemoteServerManager();

        private IRemoteServerClient _currentRemoteServer;

        private List<JobFolderCleanUp> _cleanUpJobs;
        private ITrigger _cleanUpTrigger;

        #region directories
        /// <summary>
        /// Paths are relative to the process working directory; MoveFiles appends subfolder names
        /// directly, so the trailing backslash is required.
        /// </summary>
        private const string _incomingDirectory = @".\Data\DataLogger\Incoming\";
        private const string _outgoingDirectory = @".\Data\DataLogger\Outgoing\";
        #endregion

        #endregion

        #region ctor

        private RemoteServerManager()
        {
            System.IO.Directory.CreateDirectory(_incomingDirectory);
            System.IO.Directory.CreateDirectory(_outgoingDirectory);
            CertificateValidator.Start();
        }

        #endregion

        #region properties

        public static RemoteServerManager Instance
        {
            get { return RemoteServerManager._instance; }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Takes the active remote server (none stops both clients) and the folder clean-up
        /// schedule, whose trigger replaces the running one.
        /// </summary>
        public void Configure(RemoteServer remoteServer, Scheduler cleanUpScheduler)
        {
            if (remoteServer != null)
            {
                _currentRemoteServer = RemoteServerClientFactory.Create(_incomingDirectory, _outgoingDirectory, remoteServer);
            }
            else
            {
                FTPRemoteServerClient.Instance.Stop();
                HTTPRemoteServerClient.Instance.Stop();
                _currentRemoteServer = null;
            }

            // The scheduler's job must be a Jobs instance; only its JobFolderCleanUp children are
            // kept, and the clean-up methods look them up by folder name "LOG" or "DATA".
            _cleanUpJobs = ((Jobs)cleanUpScheduler.Job).Children.OfType<JobFolderCleanUp>().ToList();
            // The old trigger is stopped and unsubscribed before the new one is created, so
            // repeated Configure calls do not leave OnTriggerNext attached to earlier triggers.
            StopTrigger(_cleanUpTrigger);
            _cleanUpTrigger = TriggerFactory.CreateTrigger(cleanUpScheduler.Trigger);
            StartTrigger(_cleanUpTrigger);
        }

        public void PutFiles(IList<string> files, string remoteFolder)
        {
            // Files are moved before the server check, so with no client configured they still end
            // up in the outgoing folder.
            IList<string> filesMoved = MoveFiles(files, remoteFolder);
            if (_currentRemoteServer != null)
            {
                _currentRemoteServer.PutFiles(filesMoved);
            }
            else
            {
                EnergyServerLogger.Instance.Error(LogSubjects.Config, "Unable to upload files. No remote server configured", _logger);
            }
        }

        public void PutFile(string file, string remoteFolder)
        {
            List<string> files = new List<string>();
            files.Add(file);
            PutFiles(files, remoteFolder);
        }

        public string GetFile(string file)
        {
            string filename = string.Empty;
            if (_currentRemoteServer != null)
            {
                filename = _currentRemoteServer.GetFile(file);
            }
            else
            {
                EnergyServerLogger.Instance.Error(LogSubjects.Config, string.Format("Unable to download the files '{0}'. No remote server configured", file), _logger);
            }
            return filename;
        }

        #endregion

        #region private methods

        private IList<string> MoveFiles(IList<string> files, string remoteFolder)
        {
            IList<string> filesMoved = new List<string>();

            string directory = _outgoingDirectory;
            if (!string.IsNullOrEmpty(remoteFolder))
            {
                // For remoteFolder "LOG" the target becomes .\Data\DataLogger\Outgoing\LOG\, the
                // folder name the HTTP client later groups uploads by.
                directory = string.Format(@"{0}{1}\", _outgoingDirectory, remoteFolder);
            }
            if(!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            foreach (var file in files)
            {
                // Keeps only the part after the last slash or backslash: C:\tmp\a.csv becomes the
                // target directory plus a.csv.
                var destFile = directory + file.Split('\\', '/').Last();
                try
                {
                    // File.Move throws if the source is missing or the destination already exists;
                    // the error is logged and the loop goes on with the next file.
                    File.Move(file, destFile);
                }
                catch (Exception ex)
                {
                    EnergyServerLogger.Instance.Error(LogSubjects.LocalFileMove, string.Format("Unable to move the file '{0}' to '{1}'", file, destFile), ex, _logger);
                }
                // The destination is listed even when the move failed.
                filesMoved.Add(destFile);
            }
            return filesMoved;
        }

        private void StartTrigger(ITrigger trigger)
        {
            if (trigger != null)
            {
                trigger.OnNext += OnTriggerNext;
                trigger.Start(false);
            }
        }

        private void StopTrigger(ITrigger trigger)
        {
            if (trigger != null)
            {
                trigger.Stop();
                trigger.OnNext -= OnTriggerNext;
            }
        }

        /// <summary>
        /// Each clean-up catches its own exceptions, so a failure in the LOG pass does not skip the
        /// DATA pass.
        /// </summary>
        private void OnTriggerNext(object sender, System.EventArgs e)
        {
            CleanUpLogFolder();
            CleanUpDataFolder();
        }

        private void CleanUpLogFolder()
        {
            try
            {
                // With no LOG job configured, job is null and the dereference below throws; the
                // catch logs it and nothing is deleted.
                var job = _cleanUpJobs.FirstOrDefault(item => item.Folder == "LOG");
                string directory = Path.Combine(_outgoingDirectory, "LOG");
                if (Directory.Exists(directory))
                {
                    // BackupTime is subtracted from now: with 30 days, only files last written
                    // more than 30 days ago qualify.
                    DateTime removeDate = DateTime.Now - job.BackupTime;

                    // The first MinBackupFiles files in enumeration order are kept regardless of
                    // age; with 5 and 12 files, only the other 7 are checked against removeDate.
                    Directory.EnumerateFiles(directory).Skip(job.MinBackupFiles)
                        .Select(fileName => new FileInfo(fileName))
                        .Where( fileInfo => fileInfo.LastWriteTime < removeDate).ToList()
                        .ForEach(fileName => DeleteFile(fileName));
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Unable to remove the LOG files", ex);
            }
        }

        private void CleanUpDataFolder()
        {
            try
            {
                var job = _cleanUpJobs.FirstOrDefault(item => item.Folder == "DATA");
                string directory = Path.Combine(_outgoingDirectory, "DATA");
                if (Directory.Exists(directory))
                {
                    DateTime removeDate = DateTime.Now - job.BackupTime;

                    // Files are grouped by the key job.GroupBy returns for the name without
                    // extension, and MinBackupFiles are spared in each group separately: with 3
                    // and two groups of 10 files, up to 14 files can be deleted.
                    Directory.EnumerateFiles(directory).GroupBy(fileName => job.GroupBy(Path.GetFileNameWithoutExtension(fileName))).SelectMany(item => item.Skip(job.MinBackupFiles))
                        .Select(fileName => new FileInfo(fileName))
                        .Where(fileInfo => fileInfo.LastWriteTime < removeDate)
                        .ToList()
                        .ForEach(fileInfo => DeleteFile(fileInfo));                                   
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Unable to remove the LOG files", ex);
            }
        }

        /// <summary>
        /// The per-file catch lets one locked or missing file fail without stopping the rest of the
        /// clean-up.
        /// </summary>
        private void DeleteFile(FileInfo fileInfo)
        {
            try
            {
                fileInfo.Delete();
            }
            catch (Exception ex)
            {                
                _logger.Error(string.Format("Unable to delete the file '{0}'", fileInfo.FullName), ex);
            }
        }

        #endregion
    }
}
