using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using Rennetix.ScheduleWCFSidesItf;
using Rennetix.Tests.DCS;
using Xunit;

namespace Rennetix.Tests.Schedule
{
    /// <summary>
    /// A task whose receiver is not an "mqtt" address publishes what it read from the device (the
    /// UPS on the Modbus slave stand-in, through the started Device Communication service) to the
    /// InputFacade web service at that address: here the InputFacade stand-in on 127.0.0.1.
    /// </summary>
    public class InputFacadeReadTests : IClassFixture<DeviceCommunicationProcess>
    {
        private readonly DeviceCommunicationProcess _dcs;

        public InputFacadeReadTests(DeviceCommunicationProcess dcs)
        {
            _dcs = dcs;
        }

        [Fact]
        public void AnInstantaneousValuesTaskInsertsTheDeviceValueInTheInputFacade()
        {
            _dcs.Slave.HoldingRegisters[40] = 655;
            int port = DeviceCommunicationProcess.FreePort();
            var lines = new BlockingCollection<string>();
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InputFacade.exe") + "\" " + port) { UseShellExecute = false, RedirectStandardOutput = true };
            using (var inputFacade = Process.Start(start))
            {
                try
                {
                    // The handler is attached before reading starts so no line is missed; null
                    // data marks the end of the stream and is dropped.
                    inputFacade.OutputDataReceived += (s, e) => { if (e.Data != null) lines.Add(e.Data); };
                    inputFacade.BeginOutputReadLine();
                    Assert.True(lines.TryTake(out string ready, TimeSpan.FromSeconds(30)) && ready.StartsWith("InputFacade listening"), "the InputFacade stand-in did not start");

                    using (var service = new ScheduleServiceProcess(_dcs.Port, port))
                    using (var client = service.Client())
                    {
                        Assert.NotEqual(0UL, client.Contract.AddTask(new ManualTrigger(DateTime.Now), ScheduleServiceTests.Instantaneous("Ups1", "Ups1.Ah", "IAh", "127.0.0.1")));

                        Assert.True(lines.TryTake(out string record, TimeSpan.FromSeconds(60)), "nothing reached the InputFacade");
                        Assert.StartsWith("IXVETIA-DCS|Ups1.Ah|65.5|192|", record);
                    }
                }
                finally
                {
                    inputFacade.Kill();
                }
            }
        }
    }
}
