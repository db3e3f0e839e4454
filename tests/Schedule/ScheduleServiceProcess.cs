using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Rennetix.ScheduleClient;
using Xunit;

namespace Rennetix.Tests.Schedule
{
    /// <summary>
    /// The Schedule service exe (005) started beside the tests with no saved task, until both of its
    /// endpoints (127.0.0.1:8303 and 8304) accept connections; clients come from 004 through a
    /// client configuration written next to it.
    /// </summary>
    public sealed class ScheduleServiceProcess : IDisposable
    {
        public readonly string Folder = Path.GetDirectoryName(typeof(Rennetix.ScheduleHostAsExe.Application).Assembly.Location);
        private readonly string _clientConfig;
        private Process _process;

        public ScheduleServiceProcess()
        {
            _clientConfig = Path.Combine(Folder, "ScheduleClient.test.config");
            File.WriteAllText(_clientConfig,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><system.serviceModel><bindings><netTcpBinding>" +
                "<binding name=\"netTcp\" maxReceivedMessageSize=\"2147483647\"><security mode=\"None\" /></binding></netTcpBinding></bindings><client>" +
                "<endpoint name=\"ScheduleEx1ClientEndPoint\" address=\"net.tcp://127.0.0.1:8304/Rennetix.Scheduler\" binding=\"netTcpBinding\" bindingConfiguration=\"netTcp\" contract=\"Rennetix.ScheduleWCFSidesItf.IScheduleEx1\" />" +
                "</client></system.serviceModel></configuration>");
            foreach (var file in new[] { "ScheduleEngineCfg.xml", "ScheduleEngineCfg.xml.bak" })
            {
                File.Delete(Path.Combine(Folder, file));
            }
            Start();
        }

        public ScheduleEx1Client Client()
        {
            return new ScheduleEx1Client("ScheduleEx1ClientEndPoint", _clientConfig);
        }

        /// <summary>Stops the service as a service manager does (SIGTERM) (its tasks are saved) and starts it again.</summary>
        public void Restart()
        {
            Stop();
            Start();
        }

        private void Start()
        {
            var start = new ProcessStartInfo("mono", "Rennetix.ScheduleHostAsExe.exe") { WorkingDirectory = Folder, UseShellExecute = false, RedirectStandardOutput = true };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            _process = Process.Start(start);
            _process.OutputDataReceived += (s, e) => { };
            _process.BeginOutputReadLine();
            for (var until = DateTime.Now.AddSeconds(30); !(Listening(8303) && Listening(8304)); Thread.Sleep(200))
            {
                Assert.True(DateTime.Now < until && !_process.HasExited, "the Schedule service did not open its endpoints");
            }
            Thread.Sleep(2000);
        }

        private static bool Listening(int port)
        {
            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect("127.0.0.1", port);
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private void Stop()
        {
            if (!_process.HasExited)
            {
                Process.Start("kill", "-TERM " + _process.Id).WaitForExit();
                if (!_process.WaitForExit(15000)) _process.Kill();
            }
            _process.WaitForExit();
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
