using log4net;
using Rennetix.Config;
using Rennetix.DataBase;
using Ixvetia.Framework.Communities;
using Ixvetia.Framework.Communities.Diagnostic;
using Ixvetia.Framework.Communities.Diagnostic.Strategies;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading.Tasks;

namespace Rennetix.ConfigHostAsExe
{
    public class Application
    {
        private static readonly ILog s_logger = LogManager.GetLogger(typeof(Application));

        private static ServiceHost _serviceConfigHost = null;
        private static DiagnosticCommunityMember _diagnosticMember = null;

        public void Start()
        {
            // Mono finds a configured client endpoint's contract by scanning the loaded assemblies in
            // load order and fails on Rennetix.Base (its WPF types do not load here): the contract of
            // the Device Communication client is loaded first, so the scan meets it before it.
            var clientContracts = new[] { typeof(Rennetix.ConcentratorWCFSvc.IConcWCFServiceEx1) };
            // Work runs on a pool thread so Start returns at once and the service controller is
            // not kept waiting; a failure here is logged and ends the process with a failed
            // start.
            Task.Run(() =>
            {
                try
                {
                    s_logger.Info("Upgrade Config database...");
                    UpgradeDBConfig upgradeDB = new UpgradeDBConfig();
                    // Takes the text after the last '=' of the connection string as the file path
                    // and keeps only its file name, so the file is looked up in the working
                    // directory.
                    string dbConfigName = Path.GetFileName(upgradeDB.ConnectionString.Split('=').LastOrDefault());
                    if (!File.Exists(dbConfigName))
                    {
                        // A missing database is seeded from the copy shipped under Resources
                        // before any upgrade runs.
                        File.Copy(string.Format(@"Resources\{0}", dbConfigName), dbConfigName);
                    }
                    // A failed upgrade is logged but does not stop the web service from being
                    // hosted.
                    if (upgradeDB.UpgradeDB()) { s_logger.Info("Upgrade Config database done successfuly"); }
                    else { s_logger.Error("ERROR: Config database upgrade not done!!!"); }

                    Rennetix.Config.Config config = new Rennetix.Config.Config();
                    _serviceConfigHost = new ServiceHost(config);
                    _serviceConfigHost.Open();
                    _diagnosticMember = new DiagnosticCommunityMember(new DefaultDiagnosticCommunityMemberStrategy(Assembly.GetExecutingAssembly(), "ras-config"));
                    _diagnosticMember.Start();
                }
                catch (Exception ex)
                {
                    s_logger.Error(string.Format("ERROR at start program!"), ex);
                    Console.WriteLine(ex);
                    Environment.Exit((int)Topshelf.TopshelfExitCode.StartServiceFailed);
                }
            });
        }

        public void Stop()
        {
            // Null checks cover a stop that arrives before the startup task has created these
            // objects.
            _serviceConfigHost?.Close();
            _diagnosticMember?.Stop();
        }
    }
}
