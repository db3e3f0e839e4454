/*
 * Builds a private copy of the Schedule host's build output in a temporary folder, rewrites the
 * ports in its configuration, and starts it as a child process. Start polls until both service
 * endpoints accept connections; Stop sends SIGTERM and falls back to Kill. Restart is Stop then
 * Start on the same folder, so the next start reads the same files. Dispose stops the process
 * before deleting the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Rennetix.ScheduleClient;
using Xunit;

namespace Rennetix.Tests.Schedule
{
    /// <summary>
    /// The Schedule service exe (Rennetix.ScheduleHostAsExe) started as a user starts it, from a
    /// copy of its output folder with no saved task, its two endpoints and its Device Communication
    /// client moved to free ports (by default no Device Communication service listens there);
    /// clients come from Rennetix.ScheduleClient through a client configuration written next to it.
    /// </summary>
    public sealed class ScheduleServiceProcess : IDisposable
    {
        /// <summary>
        /// Unique per instance; public so a test can start a second host from the same files.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "rennetix-schedule-test-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// _port replaces 8303 and _portEx1 replaces 8304 in the host's configuration; clients
        /// connect to _portEx1.
        /// </summary>
        private readonly int _port = DCS.DeviceCommunicationProcess.FreePort();
        private readonly int _portEx1 = DCS.DeviceCommunicationProcess.FreePort();
        private readonly string _clientConfig;
        private Process _process;

        public ScheduleServiceProcess() : this(DCS.DeviceCommunicationProcess.FreePort())
        {
        }

        /// <summary>
        /// With the default inputFacadePort of 8090 the :8090/ replacement leaves the address as it
        /// was.
        /// </summary>
        internal ScheduleServiceProcess(int dcsPort, int inputFacadePort = 8090)
        {
            // The host's bin subfolder with the same name as the test's own output folder.
            string bin = Path.Combine(DCS.DeviceCommunicationProcess.RepositoryFolder(), "Rennetix.ScheduleHostAsExe", "bin", new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Name);
            Directory.CreateDirectory(Folder);
            // Only the top-level files are copied.
            foreach (string file in Directory.GetFiles(bin))
                File.Copy(file, Path.Combine(Folder, Path.GetFileName(file)));
            string config = Path.Combine(Folder, "Rennetix.ScheduleHostAsExe.exe.config");
            // Each pattern includes the colon and slash, so only port parts of addresses change; a
            // dcsPort of 40123, for example, turns :8301/ into :40123/.
            File.WriteAllText(config, File.ReadAllText(config).Replace(":8303/", ":" + _port + "/").Replace(":8304/", ":" + _portEx1 + "/").Replace(":8301/", ":" + dcsPort + "/").Replace(":8090/", ":" + inputFacadePort + "/"));
            _clientConfig = Path.Combine(Folder, "ScheduleClient.test.config");
            File.WriteAllText(_clientConfig,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><system.serviceModel><bindings><customBinding>" +
                "<binding name=\"tcp\"><binaryMessageEncoding /><tcpTransport maxReceivedMessageSize=\"2147483647\" /></binding></customBinding></bindings><client>" +
                "<endpoint name=\"ScheduleEx1ClientEndPoint\" address=\"net.tcp://127.0.0.1:" + _portEx1 + "/Rennetix.Scheduler\" binding=\"customBinding\" bindingConfiguration=\"tcp\" contract=\"Rennetix.ScheduleWCFSidesItf.IScheduleEx1\" />" +
                "</client></system.serviceModel></configuration>");
            Start();
        }

        public ScheduleEx1Client Client()
        {
            return new ScheduleEx1Client("ScheduleEx1ClientEndPoint", _clientConfig);
        }

        /// <summary>Stops the service as a service manager does (SIGTERM) and starts it again.</summary>
        public void Restart()
        {
            Stop();
            Start();
        }

        private void Start()
        {
            _process = DCS.DeviceCommunicationProcess.StartProgram(Folder, "Rennetix.ScheduleHostAsExe.exe");
            // Checked every 200 ms; the assertion fails once 30 s pass or the host exits before
            // both ports listen.
            for (var until = DateTime.Now.AddSeconds(30); !(DCS.DeviceCommunicationProcess.Listening(_port) && DCS.DeviceCommunicationProcess.Listening(_portEx1)); Thread.Sleep(200))
            {
                Assert.True(DateTime.Now < until && !_process.HasExited, "the Schedule service did not open its endpoints");
            }
            Thread.Sleep(2000);
        }

        private void Stop()
        {
            if (!_process.HasExited)
            {
                Process.Start("kill", "-TERM " + _process.Id).WaitForExit();
                // After 15 s without exiting on SIGTERM the process is killed.
                if (!_process.WaitForExit(15000)) _process.Kill();
            }
            // Waits in every case so Restart and Dispose never act while the host still runs.
            _process.WaitForExit();
        }

        public void Dispose()
        {
            Stop();
            Directory.Delete(Folder, true);
        }
    }
}
