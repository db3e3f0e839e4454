using log4net;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Ixvetia.WebView.BackupRestore.Common
{
    /// <summary>
    /// Backs up the data the programs keep on disk into a folder, one sub-folder per program, and
    /// restores it from there. The folder of each program is the appSetting
    /// "BackupRestore.&lt;program&gt;"; a relative one is taken from this program's folder.
    /// </summary>
    public class BackupRestoreManager
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(BackupRestoreManager));

        /// <summary>
        /// Files and folders (wildcards allowed) that each program writes beside itself: the Config
        /// database, the Schedule's task files, the Device Communication's network and generic
        /// Modbus files, the data logger's Data folder and pending alarm events.
        /// </summary>
        private static readonly Dictionary<string, string[]> _programData = new Dictionary<string, string[]>
        {
            { "Config", new[] { "Rennetix.Config.sqlite" } },
            { "Schedule", new[] { "ScheduleEngineCfg.xml", "SystemTasks.xml" } },
            { "DeviceCommunication", new[] { "Network.xml", "GenericModbusServicesDef_*.xml" } },
            { "DataLogger", new[] { "Data", "EventInProgress.json" } },
        };

        private readonly Subject<string> _progressMessage = new Subject<string>();
        private Subject<int> _progressPercent = new Subject<int>();

        public static BackupRestoreManager Instance { get; } = new BackupRestoreManager();

        public IObservable<string> ProgressMessage => _progressMessage;

        /// <summary>
        /// Percent done of each backup and restore, one after the other on the same stream.
        /// </summary>
        public IObservable<int> ProgressPercent => _progressPercent;

        public Task Backup(string folder)
        {
            return Task.Run(() => Copy("Backup", folder, true));
        }

        public Task Restore(string folder)
        {
            return Task.Run(() => Copy("Restore", folder, false));
        }

        private void Copy(string operation, string folder, bool toBackup)
        {
            folder = Path.GetFullPath(folder);
            if (!Directory.Exists(folder))
            {
                _logger.Error($"{operation}: unable to find the folder '{folder}'");
                _progressMessage.OnNext($"{operation}: unable to find the folder '{folder}'");
                throw new DirectoryNotFoundException($"{operation}: unable to find the folder '{folder}'");
            }
            Report($"{operation} '{folder}' ...");
            var files = new List<KeyValuePair<string, string>>();
            foreach (var program in _programData)
            {
                string programFolder = ConfigurationManager.AppSettings["BackupRestore." + program.Key];
                if (string.IsNullOrEmpty(programFolder))
                {
                    Report($"{program.Key}: no folder set (appSetting 'BackupRestore.{program.Key}')");
                    continue;
                }
                programFolder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, programFolder)).TrimEnd('/', '\\');
                string backupFolder = Path.Combine(folder, program.Key);
                string from = toBackup ? programFolder : backupFolder;
                string to = toBackup ? backupFolder : programFolder;
                if (!Directory.Exists(from))
                {
                    Report($"{program.Key}: no folder '{from}'");
                    continue;
                }
                foreach (string pattern in program.Value)
                {
                    files.AddRange(Directory.GetFiles(from, pattern).Select(file => Pair(file, from, to)));
                    files.AddRange(Directory.GetDirectories(from, pattern)
                        .SelectMany(dir => Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                        .Select(file => Pair(file, from, to)));
                }
            }
            for (int i = 0; i < files.Count; i++)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(files[i].Value));
                File.Copy(files[i].Key, files[i].Value, true);
                Report($"{operation} '{files[i].Key}' to '{files[i].Value}'");
                _progressPercent.OnNext((i + 1) * 100 / files.Count);
            }
            Report($"{operation} '{folder}': {files.Count} file(s)");
        }

        private static KeyValuePair<string, string> Pair(string file, string from, string to)
        {
            return new KeyValuePair<string, string>(file, Path.Combine(to, file.Substring(from.Length + 1)));
        }

        private void Report(string message)
        {
            _logger.Info(message);
            _progressMessage.OnNext(message);
        }
    }
}
