/*
 * Exercises backup and restore of the programs' data end to end. Each test instance builds its own
 * temporary tree: program folders, a target folder, and a configuration file whose appSettings
 * point the BackupRestore folder keys at that tree and whose log4net section logs to a file in it.
 * The backup program runs through its assembly entry point inside a new application domain that
 * uses this configuration. The window test instead runs a static session in such a domain, passing
 * paths in and results out through domain data. Dispose removes the tree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Ixvetia.WebView.BackupRestore.Common;
using Xunit;

namespace Rennetix.Tests.Backup
{
    /// <summary>
    /// The backup program and the restore, each run in an application domain whose configuration
    /// points the programs' folders at a data tree made for the test.
    /// </summary>
    public class BackupRestoreTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per test, since xUnit creates a new class instance for each test; every
        /// path below hangs off it.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "backup-" + Guid.NewGuid().ToString("N"));
        private string Programs => Path.Combine(_root, "programs");
        private string Target => Path.Combine(_root, "target");
        private string Log => Path.Combine(_root, "backup.log");
        private string Config => Path.Combine(_root, "backup.config");

        /// <summary>
        /// The data the backup is expected to copy. Each file is written with its own relative path
        /// as content, so a copy's content shows which file it came from.
        /// </summary>
        private static readonly string[] DataFiles =
        {
            "Config/Rennetix.Config.sqlite",
            "Schedule/ScheduleEngineCfg.xml",
            "DeviceCommunication/Network.xml",
            "DataLogger/Data/Repository/Configuration.xml",
        };

        public BackupRestoreTests()
        {
            // The dll is written beside the data so the first backup test can show it is left out
            // of the copy.
            foreach (string file in DataFiles.Concat(new[] { "Config/Rennetix.Config.dll" }))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Programs, file)));
                File.WriteAllText(Path.Combine(Programs, file), file);
            }
            Directory.CreateDirectory(Target);
            string settings = string.Concat(new[] { "Config", "Schedule", "DeviceCommunication", "DataLogger" }
                .Select(name => $"<add key=\"BackupRestore.{name}\" value=\"{Path.Combine(Programs, name)}\" />"));
            // The log4net appender writes to Log, which the missing-folder test reads for its
            // message.
            File.WriteAllText(Config,
                "<configuration><configSections><section name=\"log4net\" type=\"log4net.Config.Log4NetConfigurationSectionHandler, log4net\" /></configSections>" +
                $"<appSettings>{settings}</appSettings>" +
                $"<log4net><appender name=\"File\" type=\"log4net.Appender.FileAppender\"><file value=\"{Log}\" /><layout type=\"log4net.Layout.SimpleLayout\" /></appender>" +
                "<root><level value=\"INFO\" /><appender-ref ref=\"File\" /></root></log4net></configuration>");
        }

        public void Dispose()
        {
            // An IOException while deleting is swallowed so a failed cleanup does not fail the
            // test.
            try { Directory.Delete(_root, true); } catch (IOException) { }
        }

        private AppDomain CreateDomain()
        {
            return AppDomain.CreateDomain("backup", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = Config });
        }

        private void RunBackupProgram(params string[] args)
        {
            AppDomain domain = CreateDomain();
            // ExecuteAssembly runs the backup assembly's entry point with these arguments; the
            // domain is unloaded even if it throws.
            try { domain.ExecuteAssembly(typeof(BackupRestoreManager).Assembly.Location, args); }
            finally { AppDomain.Unload(domain); }
        }

        [Fact]
        public void Backup_CopiesTheProgramsDataIntoTheFolder()
        {
            RunBackupProgram(Target);

            foreach (string file in DataFiles)
                Assert.Equal(file, File.ReadAllText(Path.Combine(Target, file)));
            Assert.False(File.Exists(Path.Combine(Target, "Config/Rennetix.Config.dll")));
        }

        [Fact]
        public void Backup_WithTrue_WritesIntoADatedSubFolder()
        {
            // A second argument of true makes the backup write into one subfolder named
            // backup-webview followed by the date and hour-minute, as the pattern checks.
            RunBackupProgram(Target, "true");

            string sub = Assert.Single(Directory.GetDirectories(Target));
            Assert.Matches(new Regex(@"backup-webview \d{4}-\d{2}-\d{2} \d{2}-\d{2}$"), sub);
            Assert.True(File.Exists(Path.Combine(sub, "Config/Rennetix.Config.sqlite")));
        }

        [Fact]
        public void Backup_MissingFolder_IsLoggedAndNothingWritten()
        {
            string missing = Path.Combine(_root, "missing");

            RunBackupProgram(missing);

            Assert.False(Directory.Exists(missing));
            Assert.Empty(Directory.GetFileSystemEntries(Target));
            Assert.Contains($"Unable to find the folder '{missing}'", File.ReadAllText(Log));
        }

        [Fact]
        public void Window_BackupThenRestore_ShowTheirProgress_AndABackupToAMissingFolderEndsWithTheError()
        {
            AppDomain domain = CreateDomain();
            try
            {
                domain.SetData("programs", Programs);
                domain.SetData("target", Target);
                domain.SetData("missing", Path.Combine(_root, "missing"));
                // WindowSession is static because DoCallBack runs it in the other domain; inputs
                // and results cross only as strings and arrays through SetData and GetData.
                domain.DoCallBack(WindowSession);
                Assert.DoesNotContain("Backup done", (string)domain.GetData("missingStatus"));
                Assert.Contains("unable to find the folder", (string)domain.GetData("missingStatus"));
                Assert.Equal("Backup done", domain.GetData("backupStatus"));
                Assert.Equal(new[] { 25, 50, 75, 100 }, (int[])domain.GetData("backupPercents"));
                Assert.Equal("Restore done", domain.GetData("restoreStatus"));
                Assert.Equal(new[] { 25, 50, 75, 100 }, (int[])domain.GetData("restorePercents"));
                Assert.Contains((string[])domain.GetData("messages"), message => message.Contains("Network.xml"));
            }
            finally { AppDomain.Unload(domain); }
            // Read after the domain is unloaded: WindowSession overwrote these files with
            // "changed" before restoring, so the original content shows the restore copied them
            // back from Target.
            foreach (string file in DataFiles)
                Assert.Equal(file, File.ReadAllText(Path.Combine(Programs, file)));
        }

        /// <summary>One session of the Backup/Restore window (BackupRestore): it subscribes once, then runs each command as its buttons do.</summary>
        private static void WindowSession()
        {
            AppDomain session = AppDomain.CurrentDomain;
            var messages = new List<string>();
            var percents = new List<int>();
            // Both subscriptions are made once for the whole session, so messages collect across
            // all three commands while percents are split by the snapshots below.
            BackupRestoreManager.Instance.ProgressMessage.Subscribe(messages.Add);
            BackupRestoreManager.Instance.ProgressPercent.Subscribe(percents.Add, () => { });

            // The missing-folder backup runs first, and its status must be the caught exception
            // text. The caller expects exactly 25, 50, 75, 100 for the backups, so this failed
            // backup must report no percent.
            session.SetData("missingStatus", Command(() => BackupRestoreManager.Instance.Backup((string)session.GetData("missing")), "Backup done"));
            session.SetData("backupStatus", Command(() => BackupRestoreManager.Instance.Backup((string)session.GetData("target")), "Backup done"));
            session.SetData("backupPercents", percents.ToArray());
            // Cleared so the restore's percents are reported apart from the backup's.
            percents.Clear();
            foreach (string file in DataFiles)
                File.WriteAllText(Path.Combine((string)session.GetData("programs"), file), "changed");
            session.SetData("restoreStatus", Command(() => BackupRestoreManager.Instance.Restore((string)session.GetData("target")), "Restore done"));
            session.SetData("restorePercents", percents.ToArray());
            session.SetData("messages", messages.ToArray());
        }

        /// <summary>The status line a window command ends with: its done text, or the failure it caught.</summary>
        private static string Command(Func<System.Threading.Tasks.Task> command, string done)
        {
            try
            {
                // GetAwaiter().GetResult() blocks and rethrows the task's own exception rather
                // than an AggregateException, so ToString below carries its message.
                command().GetAwaiter().GetResult();
                return done;
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
        }
    }
}
