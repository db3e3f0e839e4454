// Stand-in for a device found by SSDP: runs DeviceStandIn until Ctrl+C.
// Usage: SsdpDevice.exe [description.xml] [http port, default 80]
using System;
using System.IO;
using System.Threading;

namespace SsdpDevice
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string file = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "device.xml");
            var device = new DeviceStandIn(File.ReadAllText(file), args.Length > 1 ? int.Parse(args[1]) : 80);
            device.Start();
            Console.WriteLine($"Device from {file} answers {DeviceStandIn.SearchTarget} on 127.0.0.1; Ctrl+C stops it.");

            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();
            stop.WaitOne();
            device.Stop();
        }
    }
}
