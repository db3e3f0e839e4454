/*
 * Backs up into a folder named by the first command-line argument. CheckBackupFolder turns that
 * argument into a full path and, when a second argument parses as true, adds a timestamped
 * subfolder. Main runs the backup through the shared BackupRestoreManager instance only if the
 * resolved folder exists. Path and folder errors are logged through log4net instead of being
 * thrown.
 */
using log4net;
using log4net.Config;
using Ixvetia.WebView.BackupRestore.Common;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Ixvetia.WebView.Backup
{
    public class Program
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(Program));

        private static void Main(string[] args)
        {
            // Logging is configured first so that errors from CheckBackupFolder are recorded.
            XmlConfigurator.Configure();
            if (args != null && args.Length >= 1)
            {
                string backupFolder = CheckBackupFolder(args);
                // Main blocks on the backup task so the process stays alive until the backup
                // finishes; a folder not found (already logged) is not backed up into.
                if (Directory.Exists(backupFolder))
                    Task.Run(async () => await BackupRestoreManager.Instance.Backup(backupFolder)).GetAwaiter().GetResult();
            }
        }

        private static string CheckBackupFolder(string[] args)
        {
            string baseFolder = string.Empty;
            bool createSubFolder = false;
            if (args != null && args.Length >= 2)
                createSubFolder = bool.TryParse(args[1], out createSubFolder) ? createSubFolder : false;
            try
            {
                baseFolder = Path.GetFullPath(args[0]);

                if (Directory.Exists(baseFolder))
                {
                    if (createSubFolder)
                    {
                        DateTime now = DateTime.Now;
                        // Fields are year-month-day hour-minute, so runs within the same minute
                        // reuse one subfolder.
                        baseFolder = Path.Combine(Path.GetFullPath(args[0]), String.Format("backup-webview {0}-{1:d2}-{2:d2} {3:d2}-{4:d2}", now.Year, now.Month, now.Day, now.Hour, now.Minute));
                        try
                        {
                            Directory.CreateDirectory(baseFolder);
                        }
                        catch (Exception e)
                        {
                            // The subfolder path is still returned, so Main's existence check
                            // skips the backup if creation failed.
                            _logger.Error(String.Format("Unable to create the sub folder '{0}'", baseFolder), e);
                        }
                    }
                }
                else
                    _logger.Error(String.Format("Unable to find the folder '{0}'", baseFolder));
            }
            catch (Exception e)
            {
                _logger.Error($"Invalid folder '{args[0]}'", e);
            }

            return baseFolder;
        }
    }
}
