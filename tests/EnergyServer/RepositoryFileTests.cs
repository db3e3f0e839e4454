/*
 * Round-trips repository models through DataContract XML in a temporary file and checks what
 * survives, then checks that studio model copies keep their values and stay independent, that one
 * ciphertext decrypts correctly on many threads at once, and that time zones map to IANA names.
 * xUnit builds a new instance for each test, so each test gets its own file name, and Dispose
 * removes the file afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using Ixvetia.EnergyServer.Framework;
using Ixvetia.EnergyServer.Model;
using Studio = Ixvetia.FenvovioStudio.Models;
using Xunit;

namespace Rennetix.Tests.EnergyServer
{
    using Device = Ixvetia.EnergyServer.Model.Device;

    /// <summary>
    /// The data logger keeps its configuration in Data\Repository\Configuration.xml (DataContract XML)
    /// and compares it with the remote copy by the studio repository's LastSave.
    /// </summary>
    public class RepositoryFileTests : IDisposable
    {
        /// <summary>
        /// The GUID makes the path unique per instance, so tests running in parallel never share a
        /// file.
        /// </summary>
        private readonly string _file = Path.Combine(Path.GetTempPath(), "Configuration-" + Guid.NewGuid().ToString("N") + ".xml");

        public void Dispose()
        {
            // Several tests never write the file, so it is deleted only if it exists.
            if (File.Exists(_file)) File.Delete(_file);
        }

        [Fact]
        public void SavedLoggerConfigurationReadsBackWithItsDeviceDataPointAndSchedule()
        {
            var device = new Device { Key = "meter-1", EndPoint = new IPEndPoint { Address = "127.0.0.1", Port = 502 }, Protocol = new ProtocolModbus { SlaveAddress = 5 } };
            // The value provider points at the device through device.Id, so the round trip has to
            // keep that Id on both objects for the link to hold.
            var point = new Variable { Key = "P", ValueProvider = new MeasuringPointRasModbusGeneric { IdDevice = device.Id, Function = FunctionType.ReadHoldingRegisters, Address = 50536, Len = 2 } };
            var schedule = new Scheduler { Job = new JobAlarmReportCleanUp(TimeSpan.FromDays(7), 3), Trigger = new TriggerCron("0 1 * * *", true) };
            var saved = new DataLoggerRepositoryModel
            {
                Devices = new List<Device> { device },
                Variables = new List<Variable> { point },
                Schedulers = new List<Scheduler> { schedule },
                Server = new LocalServer(),
                SMTPServer = new SMTPServer()
            };
            // The file is written with a plain DataContractSerializer, so the Serializer read
            // below is tested against the standard format. Disposing the stream flushes and closes
            // the file before it is read back.
            using (var fs = File.Create(_file))
                new DataContractSerializer(typeof(DataLoggerRepositoryModel)).WriteObject(fs, saved);

            var loaded = new Serializer().DeserializeWithDataContractSerializer<DataLoggerRepositoryModel>(_file);

            Assert.NotNull(loaded);
            var loadedDevice = Assert.Single(loaded.Devices);
            Assert.Equal(device.Id, loadedDevice.Id);
            Assert.Equal(502, Assert.IsType<IPEndPoint>(loadedDevice.EndPoint).Port);
            Assert.Equal(5, Assert.IsType<ProtocolModbus>(loadedDevice.Protocol).SlaveAddress);
            var provider = Assert.IsType<MeasuringPointRasModbusGeneric>(Assert.Single(loaded.Variables).ValueProvider);
            Assert.Equal(50536, provider.Address);
            Assert.Equal(device.Id, provider.IdDevice);
            var loadedSchedule = Assert.Single(loaded.Schedulers);
            Assert.Equal(3, Assert.IsType<JobAlarmReportCleanUp>(loadedSchedule.Job).MinBackupReports);
            // The trigger is compared as a whole with Assert.Equal, so the trigger type's own
            // equality decides this check.
            Assert.Equal(schedule.Trigger, loadedSchedule.Trigger);
        }

        [Fact]
        public void RemoteStudioRepositoryGivesItsLastSave()
        {
            // Here the remote model is both written and read through Serializer. DateTime equality
            // compares ticks only, so this check is about the value itself.
            var lastSave = new DateTime(2024, 3, 1, 12, 30, 0, DateTimeKind.Utc);
            var remote = new Studio.RepositoryModel();
            remote.ModelInformation.LastSave = lastSave;
            remote.Devices.Add(new Studio.DeviceModbus { Name = "meter-1" });
            // Adding an exception group makes a second collection non-empty in the XML, even
            // though only the device is checked.
            remote.ExceptionGroups.Add(new Studio.ExceptionGroup { Name = "holidays" });
            new Serializer().SerializeWithDataContractSerializer(remote, _file);

            var loaded = new Serializer().DeserializeWithDataContractSerializer<Studio.RepositoryModel>(_file);

            Assert.NotNull(loaded);
            Assert.Equal(lastSave, loaded.ModelInformation.LastSave);
            Assert.Equal("meter-1", Assert.IsType<Studio.DeviceModbus>(Assert.Single(loaded.Devices)).Name);
        }

        [Fact]
        public void StudioCopiesKeepTheNameAndDescription()
        {
            var rule = new Studio.AlertRule { Name = "overload", Description = "mail on overload" };
            var calendar = new Studio.Calendar { Name = "workdays", Description = "Monday to Friday" };

            // Copy is cast back to the concrete type before its fields are read.
            var ruleCopy = (Studio.AlertRule)rule.Copy();
            var calendarCopy = (Studio.Calendar)calendar.Copy();

            Assert.Equal(new[] { "overload", "mail on overload" }, new[] { ruleCopy.Name, ruleCopy.Description });
            Assert.Equal(new[] { "workdays", "Monday to Friday" }, new[] { calendarCopy.Name, calendarCopy.Description });
        }

        [Fact]
        public void StudioServiceCopiesKeepTheDefaultUnit()
        {
            var service = new Studio.DeviceServiceModbus { Name = "Voltage", DefaultUnit = "V" };

            Assert.Equal("V", ((Studio.DeviceServiceModbus)service.Copy()).DefaultUnit);
        }

        [Fact]
        public void StoredPasswordsDecryptedOnSeveralThreadsAtOnceComeBackAsGiven()
        {
            // One ciphertext is decrypted 200 times with up to eight at once. ConcurrentBag
            // collects results from the worker threads, and an exception in any call makes
            // Parallel.For throw.
            var encrypted = AESCrypto.AESEncrypt("secret");
            var decrypted = new System.Collections.Concurrent.ConcurrentBag<string>();

            System.Threading.Tasks.Parallel.For(0, 200, new System.Threading.Tasks.ParallelOptions { MaxDegreeOfParallelism = 8 }, i => decrypted.Add(AESCrypto.AESDecrypt(encrypted)));

            Assert.All(decrypted, password => Assert.Equal("secret", password));
        }

        [Fact]
        public void StudioOpcConnectorCopyHasItsOwnServices()
        {
            var connector = new Studio.ConnectorOPC();
            connector.IoServices.Add(new Studio.DeviceServiceOPC { Name = "Voltage" });

            var copy = (Studio.ConnectorOPC)connector.Copy();
            // Renaming the copy's service must leave the original's name unchanged, so the copy
            // cannot share the list or its items with the original.
            copy.IoServices[0].Name = "Current";

            Assert.Equal("Voltage", Assert.Single(connector.IoServices).Name);
        }

        [Fact]
        public void LocalTimeZoneOfTheCsvHeaderIsAnIanaName()
        {
            Assert.Equal("Europe/Paris", TimeZoneInfo.FindSystemTimeZoneById("Europe/Paris").ToIana());
            Assert.Equal("Etc/UTC", TimeZoneInfo.Utc.ToIana());
        }
    }
}
