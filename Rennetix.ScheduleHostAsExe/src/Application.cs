using Rennetix.ScheduleEngine;
using log4net;
using Ixvetia.Framework.Communities.Diagnostic;
using Ixvetia.Framework.Communities.Diagnostic.Strategies;
using System;
using System.Reflection;
using System.ServiceModel;
using System.Threading.Tasks;

namespace Rennetix.ScheduleHostAsExe
{
    public class Application
    {
        //Log4net
        static ILog s_logger = log4net.LogManager.GetLogger(typeof(Application));

        static ServiceHost _serviceScheduleHost = null;

        static DiagnosticCommunityMember _diagnosticMember = null;

        public Application()
        {
        }

        /// <summary>
        /// Start the Schedule service
        /// </summary>
        public void Start()
        {
            // Startup runs on a background task so Topshelf's start callback returns at once; a
            // failure inside is logged and ends the process with a failed start.
            Task.Run(() =>
            {
                try
                {
                    // Mono finds a configured client endpoint's contract by scanning the loaded assemblies in
                    // load order and fails on Rennetix.Base (its WPF types do not load here): the contracts of
                    // the clients the tasks use are loaded first, so the scan meets them before it.
                    var clientContracts = new[] { typeof(Rennetix.ConcentratorWCFSvc.IConcWCFServiceEx1), typeof(Rennetix.ConfigBothSidesItf.IConfig), typeof(Fenvovio.ServerIT.Services.InputFacade.IDataRecord) };
                    Schedule _service = new Schedule();

                    // The host wraps this one instance, so every call is served by the same
                    // Schedule object and Stop can reach it through SingletonInstance.
                    _serviceScheduleHost = new ServiceHost(_service);
                    _serviceScheduleHost.Open();

                    // The endpoint is opened before the engine starts, so requests can arrive
                    // while the engine is still starting.
                    _service.Start(true);

                    //Diagnostic service
                    _diagnosticMember = new DiagnosticCommunityMember(new DefaultDiagnosticCommunityMemberStrategy(Assembly.GetExecutingAssembly(), "ras-scheduler"));
                    _diagnosticMember.Start();
                }
                catch (Exception ex)
                {
                    // The service does not stay running without its endpoints or engine: the
                    // process ends, as Program does, with a failed start's exit code.
                    s_logger.Error(string.Format("ERROR at start program!"), ex);

                    Console.WriteLine(ex);
                    Environment.Exit((int)Topshelf.TopshelfExitCode.StartServiceFailed);
                }
            }
            );
        }

        /// <summary>
        /// Stop the Schedule service
        /// </summary>
        public void Stop()
        {
            ((Schedule)_serviceScheduleHost.SingletonInstance).Stop();

            // Close is skipped when the host is already closed.
            if (_serviceScheduleHost.State != CommunicationState.Closed)
            {
                _serviceScheduleHost.Close();
            }

            _diagnosticMember.Stop();
        }
    }
}
