using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using Ixvetia.RemoteReading.Client;
using Ixvetia.RemoteReading.Dto;
using Ixvetia.RemoteReading.Message;
using Stubs;
using Xunit;

namespace Rennetix.Tests.Api
{
    /// <summary>
    /// The remote-reading API exe (Ixvetia.RemoteReading.Service) started as a user starts it, with
    /// the Device Communication (Rennetix.ConcentratorWCFSvc), Config (Rennetix.ConfigHostAsExe)
    /// and Schedule (Rennetix.ScheduleHostAsExe) services it calls, each from a copy of its output
    /// folder with its ports moved to 383xx and no device in its network; a Modbus slave stand-in
    /// holds the devices the tests add.
    /// </summary>
    public sealed class ApiServices : IDisposable
    {
        public readonly ModbusSlave Slave = new ModbusSlave().Start();

        /// <summary>The battery capacity register of the UPS (tenths of Ah).</summary>
        public const int BatteryCapacity = 40;
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "api-" + Guid.NewGuid().ToString("N"));
        private readonly List<Process> _processes = new List<Process>();

        public ApiServices()
        {
            var ports = new[] { ":8301/", ":38301/", ":8302/", ":38302/", ":8303/", ":38303/", ":8304/", ":38304/", ":8311/", ":38311/", ":8312/", ":38312/", ":8313/", ":38313/", ":8314/", ":38314/" };
            string dcs = Copy("Rennetix.ConcentratorWCFSvc", "Rennetix.ConcentratorWCFSvc.exe.config", ports);
            File.WriteAllText(Path.Combine(dcs, "Network.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><ConcDeviceNetwork xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><Topology><DevCfgList /><DevicesParameters /></Topology></ConcDeviceNetwork>");
            Start(dcs, "Rennetix.ConcentratorWCFSvc.exe", 38301);
            Start(Copy("Rennetix.ConfigHostAsExe", "Rennetix.ConfigHostAsExe.exe.config", ports), "Rennetix.ConfigHostAsExe.exe", 38302);
            string schedule = Copy("Rennetix.ScheduleHostAsExe", "Rennetix.ScheduleHostAsExe.exe.config", ports);
            Start(schedule, "Rennetix.ScheduleHostAsExe.exe", 38304);
            ApiConfig = Path.Combine(Copy("Ixvetia.RemoteReading.Service", "Ixvetia.RemoteReading.Service.exe.config", ports), "Ixvetia.RemoteReading.Service.exe.config");
            Start(Path.GetDirectoryName(ApiConfig), "Ixvetia.RemoteReading.Service.exe", 38314);
            Client = Connect("test-api");
        }

        /// <summary>The API's configuration file: its client endpoints name the API's services.</summary>
        public string ApiConfig { get; }

        /// <summary>A client connected through the authentication service.</summary>
        public ClientDto Client { get; }

        public ClientDto Connect(string identifier)
        {
            var result = Authentification(api => api.Connect(new RequestConnect(identifier)));
            Assert.True(result.Result.Success, result.ToString());
            return result.Client;
        }

        public T Authentification<T>(Func<Ixvetia.RemoteReading.Contract.IAuthentification, T> call)
        {
            return OnOwnThread(() => { using (var client = new AuthentificationClient("AuthentificationEndPoint", ApiConfig)) return call(client.Contract); });
        }

        public T DeviceManagement<T>(Func<Ixvetia.RemoteReading.Contract.IDeviceManagement, T> call)
        {
            return OnOwnThread(() => { using (var client = new DeviceManagementClient("DeviceManagementEndPoint", ApiConfig)) return call(client.Contract); });
        }

        public T Scheduler<T>(Func<Ixvetia.RemoteReading.Contract.IScheduler, T> call)
        {
            return OnOwnThread(() => { using (var client = new SchedulerClient("SchedulerEndPoint", ApiConfig)) return call(client.Contract); });
        }

        /// <summary>The tasks the Schedule service holds for a device, asked of it directly.</summary>
        public IList<Rennetix.ScheduleWCFSidesItf.TaskBase> ScheduledTasks(string deviceId)
        {
            using (var client = new Rennetix.ScheduleClient.ScheduleEx1Client("APIScheduleEx1ClientEndPoint", ApiConfig)) return client.Contract.BrowseTasksByDevices(deviceId);
        }

        public T DeviceService<T>(Func<Ixvetia.RemoteReading.Contract.IDeviceService, T> call)
        {
            return OnOwnThread(() => { using (var client = new DeviceServiceClient("DeviceServiceEndPoint", ApiConfig)) return call(client.Contract); });
        }

        /// <summary>
        /// Runs a call through Ixvetia.RemoteReading.Client's clients on a thread of its own, which
        /// ends with it: their NetTcpBinding under Mono leaves a TransactionScope on the thread
        /// that opens a channel, completed when the channel closes, and Transaction.Current then
        /// throws on that thread (the later tests' database work on the shared test thread failed
        /// on it). A short pause before each call keeps out of the window where Mono's net.tcp
        /// listener misses a connection that comes while it turns to accept the next one, and then
        /// waits for ever.
        /// </summary>
        private static T OnOwnThread<T>(Func<T> call)
        {
            Thread.Sleep(100);
            T result = default(T);
            ExceptionDispatchInfo error = null;
            var thread = new Thread(() =>
            {
                try { result = call(); }
                catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
            });
            thread.Start();
            thread.Join();
            error?.Throw();
            return result;
        }

        /// <summary>Adds a device (a UPS unless told) on the slave stand-in (Modbus TCP; another's port if given) and gives its identifier.</summary>
        public string AddDevice(string name, string type = "UPS", int? port = null)
        {
            var device = new DeviceDto
            {
                Name = name,
                Type = type,
                ProtocolType = DeviceProtocolType.ModBusTCP,
                EndPoint = new EndPointIPDto { Address = "127.0.0.1", Port = port ?? Slave.Port },
                Protocol = new ProtocolModbusDto { SlaveAddress = 1 },
            };
            var result = DeviceManagement(api => api.AddDevice(new RequestAddDevice(Client, device)));
            Assert.True(result.Result.Success, result.ToString());
            return result.DeviceID;
        }

        private string Copy(string part, string config, string[] ports)
        {
            string bin = Path.Combine(DCS.DeviceCommunicationProcess.RepositoryFolder(), part, "bin", new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Name);
            string folder = Path.Combine(Folder, part);
            foreach (string file in Directory.GetFiles(bin, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(folder, file.Substring(bin.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            for (int i = 0; i < ports.Length; i += 2) DCS.DeviceCommunicationProcess.Replace(Path.Combine(folder, config), ports[i], ports[i + 1]);
            return folder;
        }

        private void Start(string folder, string exe, int port)
        {
            var process = DCS.DeviceCommunicationProcess.StartProgram(folder, exe);
            _processes.Add(process);
            var watch = Stopwatch.StartNew();
            while (!DCS.DeviceCommunicationProcess.Listening(port))
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(120), exe + " did not open its port " + port);
                Thread.Sleep(200);
            }
        }

        public void Dispose()
        {
            _processes.ForEach(process =>
            {
                if (!process.HasExited) process.Kill();
                process.WaitForExit(5000);
            });
            Slave.Dispose();
            Directory.Delete(Folder, true);
        }
    }

    [CollectionDefinition("Api")]
    public class ApiCollection : ICollectionFixture<ApiServices>
    {
    }
}
