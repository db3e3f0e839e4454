using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Rennetix.ConcentratorWCFSvc;
using Rennetix.DCSClient;
using Rennetix.Services;
using Rennetix.Services.Diagnostic;
using Stubs;

namespace Rennetix.Tests.DCS
{
    /// <summary>What the service calls back on the test client: each value as device.service=value.</summary>
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class Callbacks : IConcentratorEventsCallback
    {
        public readonly BlockingCollection<string> Values = new BlockingCollection<string>();

        public void NotifyServiceValueChanged(string s_device, string s_service, CValue new_value)
        {
            Values.Add(s_device + "." + s_service + "=" + new_value?.Value);
        }

        public void NotifyDiagnosticEvent(IDiagnostic new_value)
        {
        }

        /// <summary>The next value called back within the time, or null.</summary>
        public string Next(TimeSpan within)
        {
            return Values.TryTake(out string value, within) ? value : null;
        }
    }

    /// <summary>
    /// The Device Communication exe (Rennetix.ConcentratorWCFSvc) started as a user starts it, from
    /// a copy of its output folder, with its devices (Ups1, Generic1) on a Modbus slave stand-in
    /// (the whole address range: a meter's reset and save registers sit high), listening on a free
    /// port.
    /// </summary>
    public sealed class DeviceCommunicationProcess : IDisposable
    {
        public readonly int Port = FreePort();
        public readonly ModbusSlave Slave = new ModbusSlave(0, 65536).Start();
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "rennetix-dcs-test-" + Guid.NewGuid().ToString("N"));
        private readonly Process _process;

        public DeviceCommunicationProcess() : this(null)
        {
        }

        /// <param name="preload">A library the exe starts with (LD_PRELOAD), or null.</param>
        internal DeviceCommunicationProcess(string preload)
        {
            Slave.HoldingRegisters[40] = 655;
            string bin = Path.Combine(RepositoryFolder(), "Rennetix.ConcentratorWCFSvc", "bin", new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Name);
            Directory.CreateDirectory(Folder);
            foreach (string file in Directory.GetFiles(bin))
                File.Copy(file, Path.Combine(Folder, Path.GetFileName(file)));
            Replace(Path.Combine(Folder, "Network.xml"), "<Port>5020</Port>", "<Port>" + Slave.Port + "</Port>");
            Replace(Path.Combine(Folder, "Rennetix.ConcentratorWCFSvc.exe.config"), ":8301/", ":" + Port + "/");

            var start = new ProcessStartInfo("mono", "Rennetix.ConcentratorWCFSvc.exe") { WorkingDirectory = Folder, UseShellExecute = false, RedirectStandardOutput = true };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            if (preload != null) start.EnvironmentVariables["LD_PRELOAD"] = preload;
            _process = Process.Start(start);
            _process.OutputDataReceived += (s, e) => { };
            _process.BeginOutputReadLine();
            WaitFor(() => Listening(Port), TimeSpan.FromSeconds(120));
        }

        public string NetworkFile => File.ReadAllText(Path.Combine(Folder, "Network.xml"));

        /// <summary>A program's exe started from its folder as the README does, its output read and dropped.</summary>
        public static Process StartProgram(string folder, string exe)
        {
            var start = new ProcessStartInfo("mono", exe) { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardOutput = true };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            var process = Process.Start(start);
            process.OutputDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            return process;
        }

        /// <summary>A Modbus slave stand-in in its own process, so stopping it drops its connections.</summary>
        public static Process StartSlave(int port, string registers)
        {
            string exe = Path.Combine(RepositoryFolder(), "stubs", "ModbusSlave", "bin", new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Name, "ModbusSlave.exe");
            var slave = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port + " " + registers) { UseShellExecute = false });
            WaitFor(() => Listening(port), TimeSpan.FromSeconds(60));
            return slave;
        }

        public static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static bool WaitFor(Func<bool> condition, TimeSpan within)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed > within) return false;
                Thread.Sleep(200);
            }
            return true;
        }

        /// <summary>
        /// Whether a socket listens on the port, read from the kernel's table: a probing connection
        /// would stay among the accepted channels of Mono's net.tcp listener, which then drops a
        /// later client coming from the same address and port, and that client's open never returns.
        /// </summary>
        public static bool Listening(int port)
        {
            return File.ReadAllLines("/proc/net/tcp").Skip(1).Select(line => line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                .Any(field => field[3] == "0A" && field[1].EndsWith(":" + port.ToString("X4")));
        }

        public static string RepositoryFolder()
        {
            var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(folder.FullName, "Rennetix.sln"))) folder = folder.Parent;
            return folder.FullName;
        }

        public static void Replace(string path, string text, string by)
        {
            File.WriteAllText(path, File.ReadAllText(path).Replace(text, by));
        }

        public void Dispose()
        {
            if (!_process.HasExited) _process.Kill();
            _process.WaitForExit(5000);
            Slave.Dispose();
            Directory.Delete(Folder, true);
        }
    }
}
