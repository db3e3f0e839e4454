using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Ixvetia.DataLogger.ServiceMQTT;
using Ixvetia.EnergyServer.Model;
using Ixvetia.Framework.MQTT;
using Ixvetia.RemoteReading.MQTT.Message;
using Ixvetia.Scheduler.MQTT.Message;
using Newtonsoft.Json.Linq;
using Stubs;
using Xunit;
using Dl = Ixvetia.DataLogger.ServiceMQTT.Model;

namespace Rennetix.Tests.EnergyServer
{
    using Device = Ixvetia.EnergyServer.Model.Device;

    /// <summary>
    /// Jobs of the data logger (Ixvetia.EnergyServer.ConsoleApplication), each against the started
    /// exe over the broker on 127.0.0.1:1883, with the RAS, the remote file server and the SMTP
    /// server stood in for by the test.
    /// </summary>
    public class DataLoggerTests
    {
        /// <summary>
        /// Every schedule built by Schedule fires once a minute, so 140 seconds leaves room for
        /// more than two firings after a value is published.
        /// </summary>
        private static readonly TimeSpan TriggerWait = TimeSpan.FromSeconds(140);

        /// <summary>
        /// The id is always device-1, so a DeviceUpdate built from another Meter call targets the
        /// same device and only changes its name. The device test expects this DeviceType of "1" to
        /// be saved as METER.
        /// </summary>
        private static Dl.Device Meter(string name) => new Dl.Device
        {
            DeviceId = "device-1",
            Name = name,
            DeviceType = "1",
            EndPoint = new IPEndPoint { Address = "127.0.0.1", Port = 502 },
            Protocol = new ProtocolModbus { SlaveAddress = 5 }
        };

        /// <summary>
        /// The point belongs to device-1 and goes to the DataLogger recipient with the given
        /// polling. The scheduling test expects that polling to come back as the RAS schedule's
        /// Interval. Tests that need a second point take this object and overwrite its id, name,
        /// device or unit.
        /// </summary>
        private static Dl.DataPointConfiguration Voltage(int polling) => new Dl.DataPointConfiguration
        {
            DataPointId = "point-1",
            DataPointName = "IVoltage",
            DataPointType = Dl.DataPointType.Measure,
            DeviceId = "device-1",
            Description = "Voltage L1",
            Unit = "V",
            UnitScale = 1,
            Recipiants = new List<Dl.RecipiantConfiguration> { new Dl.RecipiantConfiguration { Recipiant = Dl.RecipiantsFlags.DataLogger, Polling = polling } }
        };

        /// <summary>
        /// Remote servers are sent as a JObject serialized from the model instead of as the typed
        /// object.
        /// </summary>
        private static JObject Server(Dl.RemoteServer server) => JObject.FromObject(server);

        /// <summary>A device and its data point, scheduled on the RAS stand-in.</summary>
        private static void AddMeterAndVoltage(DataLoggerProcess logger)
        {
            logger.AnswerAsRas(true);
            // The device goes in first because the data point below names device-1.
            Assert.True(logger.Ask(Topics.DeviceAdd, Meter("meter-1")).Result.Success);
            Assert.True(logger.Ask(Topics.DataAdd, Voltage(60)).Result.Success);
        }

        /// <summary>
        /// Wraps any job in an active trigger with the standard cron expression for every minute.
        /// The publication and report tests rely on this so that a trigger fires within
        /// TriggerWait.
        /// </summary>
        private static Dl.Scheduler Schedule(Dl.Job job) => new Dl.Scheduler
        {
            Job = job,
            Trigger = new Dl.CronTrigger { Expression = "* * * * *", IsActive = true }
        };

        [Fact]
        public void ResetEmptiesTheSavedConfiguration()
        {
            // The process starts from a saved repository that holds one device, so the reset has
            // something to clear.
            var saved = new DataLoggerRepositoryModel { Devices = new List<Device> { new Device { Id = "device-1", Name = "meter-1" } } };
            using (var logger = new DataLoggerProcess(saved))
            {
                // Reset carries no payload, so null is sent.
                var reply = logger.Ask(Topics.ConfigurationReset, null);

                Assert.True(reply.Result.Success);
                // WaitForSaved returns null when no saved model matches before it gives up, which
                // is why the result is asserted not null. An empty but non-null device list is
                // what counts as reset.
                Assert.NotNull(logger.WaitForSaved(m => m.Devices != null && m.Devices.Count == 0));
            }
        }

        [Fact]
        public void ADeviceIsAddedUpdatedAndDeleted()
        {
            using (var logger = new DataLoggerProcess())
            {
                Assert.True(logger.Ask(Topics.DeviceAdd, Meter("meter-1")).Result.Success);
                Assert.True(logger.Ask(Topics.DeviceUpdate, Meter("meter-2")).Result.Success);

                // Waiting for exactly one device shows that the update replaced device-1 rather
                // than adding a second device.
                var saved = logger.WaitForSaved(m => m.Devices?.Count == 1);
                Assert.NotNull(saved);
                Assert.Equal("meter-2", saved.Devices[0].Name);
                // The "1" sent by Meter is saved as the string METER.
                Assert.Equal("METER", saved.Devices[0].DeviceType);
                // The saved protocol keeps its concrete ProtocolModbus type and the slave address
                // of 5.
                Assert.Equal(5, Assert.IsType<ProtocolModbus>(saved.Devices[0].Protocol).SlaveAddress);

                // Deletion is addressed by id alone, through a DeviceIdentifier.
                Assert.True(logger.Ask(Topics.DeviceDelete, new Dl.DeviceIdentifier { DeviceId = "device-1" }).Result.Success);
                Assert.NotNull(logger.WaitForSaved(m => m.Devices?.Count == 0));
            }
        }

        [Fact]
        public void ADataPointIsScheduledOnTheRasWhenAddedUpdatedAndDeleted()
        {
            using (var logger = new DataLoggerProcess())
            {
                AddMeterAndVoltage(logger);
                PublishEventArgs added;
                Assert.True(logger.RasRequests.TryTake(out added, DataLoggerProcess.Wait));
                // The schedule topic is followed by a slash and a suffix, so only the prefix is
                // checked.
                Assert.StartsWith(Topics.ScheduleDataAdd + "/", added.Topic);
                var point = Assert.IsType<PayloadScheduleDataPoint>(added.MessageAs<RequestMessageMQTT>().Payload);
                Assert.Equal("point-1", point.DataPointId);
                Assert.Equal("device-1", point.DeviceId);
                Assert.Equal("IVoltage", point.DataPointName);
                // The polling of 60 given to Voltage reaches the RAS as the Interval.
                Assert.Equal(60, point.Interval);

                Assert.True(logger.Ask(Topics.DataUpdate, Voltage(300)).Result.Success);
                PublishEventArgs updated;
                Assert.True(logger.RasRequests.TryTake(out updated, DataLoggerProcess.Wait));
                Assert.StartsWith(Topics.ScheduleDataUpdate + "/", updated.Topic);
                // The update resends the schedule with the new polling of 300.
                Assert.Equal(300, Assert.IsType<PayloadScheduleDataPoint>(updated.MessageAs<RequestMessageMQTT>().Payload).Interval);

                Assert.True(logger.Ask(Topics.DataDelete, new Dl.DataPointIdentifier { DataPointId = "point-1" }).Result.Success);
                PublishEventArgs removed;
                Assert.True(logger.RasRequests.TryTake(out removed, DataLoggerProcess.Wait));
                Assert.StartsWith(Topics.ScheduleDataRemove + "/", removed.Topic);
                // Deleting the point empties the saved variables but leaves the device in place.
                Assert.NotNull(logger.WaitForSaved(m => m.Variables?.Count == 0 && m.Devices?.Count == 1));
            }
        }

        [Fact]
        public void ADataPointRequestWithoutADataPointIsAnsweredWithAParameterError()
        {
            using (var logger = new DataLoggerProcess())
            {
                // A DeviceIdentifier has no data point, so DataAdd rejects it with the EPARAM
                // error code instead of saving anything.
                var reply = logger.Ask(Topics.DataAdd, new Dl.DeviceIdentifier { DeviceId = "device-1" });

                Assert.False(reply.Result.Success);
                Assert.Equal("EPARAM", reply.Result.ErrorCode);
            }
        }

        [Fact]
        public void PublicationFileServerSmtpServerAndLocalServerAreConfigured()
        {
            using (var logger = new DataLoggerProcess())
            {
                // The local server is sent as an anonymous object with lowercase keys. It is saved
                // as Server.Name and Server.SiteName.
                Assert.True(logger.Ask(Topics.LocalServerUpdate, JObject.FromObject(new { name = "gw-1", siteName = "site-1" })).Result.Success);
                // The single Folder value is saved as the first entry of the file server's
                // Folders.
                Assert.True(logger.Ask(Topics.RemoteFileServerAdd, Server(new Dl.RemoteServer { ServerType = RemoteServerType.HTTP, IsActive = true, EndPoint = new IPEndPoint { Address = "127.0.0.1", Port = 8080 }, Folder = "energy" })).Result.Success);
                // The SMTP endpoint uses Name rather than Address. It is saved as SMTPServer.Host,
                // with port 587 stored as SMTPPort.SMTP587. It does not count among RemoteServers,
                // which the wait below expects to hold only one entry.
                Assert.True(logger.Ask(Topics.RemoteSmtpServerAdd, Server(new Dl.RemoteServer { ServerType = RemoteServerType.SMTP, EndPoint = new IPEndPoint { Name = "127.0.0.1", Port = 587 }, EmailAddress = "data-logger@site-1.test" })).Result.Success);
                Assert.True(logger.Ask(Topics.DataPublicationAdd, Schedule(new Dl.DataPublicationJob { DataPublication = Dl.DataPublicationType.Measure, DataAggregation = Dl.DataAggregationType.OneFile })).Result.Success);

                // Waits until one saved model holds the local server, the one file server and two
                // schedulers together.
                var saved = logger.WaitForSaved(m => m.Server?.Name == "gw-1" && m.RemoteServers?.Count == 1 && m.Schedulers?.Count == 2);
                Assert.NotNull(saved);
                Assert.Equal("site-1", saved.Server.SiteName);
                var fileServer = saved.RemoteServers[0];
                Assert.Equal(RemoteServerType.HTTP, fileServer.ServerType);
                Assert.Equal(8080, fileServer.EndPoint.Port);
                Assert.Equal("energy", fileServer.Folders[0].Name);
                Assert.Equal("127.0.0.1", saved.SMTPServer.Host);
                Assert.Equal(SMTPPort.SMTP587, saved.SMTPServer.Port);
                Assert.Equal("data-logger@site-1.test", saved.SMTPServer.MailSender);
                // The DataPublicationJob that was sent is saved as a
                // JobRemoteServerPublicationDataType. Single fails unless exactly one scheduler
                // holds such a job.
                var publication = saved.Schedulers.Select(s => s.Job).OfType<JobRemoteServerPublicationDataType>().Single();
                Assert.Equal(DataPublicationType.Measure, publication.DataPublication);
            }
        }

        [Fact]
        public void PublishedValuesAreWrittenToACsvFileUploadedOnTheTrigger()
        {
            int port = DCS.DeviceCommunicationProcess.FreePort();
            using (var root = new TempFolder())
            using (var files = new HttpFileServer(port, root.Path).Start())
            using (var logger = new DataLoggerProcess())
            {
                Directory.CreateDirectory(Path.Combine(files.Root, "energy", "DATA"));
                AddMeterAndVoltage(logger);
                // A second point, point-2, reuses Voltage's device and recipient but has its own
                // name, description and unit.
                var battery = Voltage(60);
                battery.DataPointId = "point-2";
                battery.DataPointName = "IAh";
                battery.Description = "Battery capacity";
                battery.Unit = "Ah";
                Assert.True(logger.Ask(Topics.DataAdd, battery).Result.Success);
                Assert.True(logger.Ask(Topics.LocalServerUpdate, JObject.FromObject(new { name = "gw-1", siteName = "site-1" })).Result.Success);
                Assert.True(logger.Ask(Topics.RemoteFileServerAdd, Server(new Dl.RemoteServer { ServerType = RemoteServerType.HTTP, IsActive = true, EndPoint = new IPEndPoint { Address = "127.0.0.1", Port = port }, Folder = "energy" })).Result.Success);
                Assert.True(logger.Ask(Topics.DataPublicationAdd, Schedule(new Dl.DataPublicationJob { DataPublication = Dl.DataPublicationType.Measure, DataAggregation = Dl.DataAggregationType.OneFile })).Result.Success);
                // Logging has started once the publication's header names the data point.
                Assert.NotNull(DataLoggerProcess.WaitForFile(Path.Combine(logger.Folder, "Data", "DataLogger"), "Measure.header", "point-1", TimeSpan.FromSeconds(30)));

                // The value is published as if it came from the scheduler, on the publish topic
                // with the same suffix used in every test.
                var value = new ScheduleDataPointValue("point-1", DateTime.UtcNow) { DeviceId = "device-1", Value = "231.5" };
                Assert.True(logger.Ask(Topics.ScheduleDataPublish + "ixvetia-data-logger", new DataPointValuePayload { DataPoints = { value } }).Result.Success);

                // The file name starts with the site and server names given by LocalServerUpdate,
                // then the publication type. The wait also requires the published value in the
                // content.
                string csv = DataLoggerProcess.WaitForFile(Path.Combine(files.Root, "energy", "DATA"), "site-1_gw-1_Measure_*.csv", "231.5", TriggerWait);
                Assert.NotNull(csv);
                string text = File.ReadAllText(csv);
                // The checks use literal fragments of the quoted CSV row for the voltage point.
                Assert.Contains("\"ANA\",\"Voltage L1\"", text);
                Assert.Contains(",231.5,192", text);
                // Each data point carries its service's RAS identifier.
                Assert.EndsWith(",\"2\",\"meter-1\"", text.Split('\n').Select(line => line.TrimEnd('\r')).Single(line => line.Contains("\"Battery capacity\"")));
            }
        }

        [Fact]
        public void PublishedCsvFilesWaitForTheRightFtpPasswordAndArriveInFoldersTheLoggerCreates()
        {
            int port = DCS.DeviceCommunicationProcess.FreePort();
            using (var root = new TempFolder())
            using (new FtpServer(port, root.Path, "secret"))
            using (var logger = new DataLoggerProcess())
            {
                // Two devices with one point each are added, so that each round below writes two
                // values into one file.
                logger.AnswerAsRas(true);
                var meterB = Meter("Meter-B");
                meterB.DeviceId = "device-2";
                var voltageB = Voltage(60);
                voltageB.DataPointId = "point-2";
                voltageB.DeviceId = "device-2";
                Assert.True(logger.Ask(Topics.DeviceAdd, Meter("Meter-A")).Result.Success);
                Assert.True(logger.Ask(Topics.DeviceAdd, meterB).Result.Success);
                Assert.True(logger.Ask(Topics.DataAdd, Voltage(60)).Result.Success);
                Assert.True(logger.Ask(Topics.DataAdd, voltageB).Result.Success);
                Assert.True(logger.Ask(Topics.LocalServerUpdate, JObject.FromObject(new { name = "gw-1", siteName = "site-1" })).Result.Success);
                // Builds the FTP server JSON for a given password. The password is encrypted with
                // AESEncrypt before it goes into the credentials, and the same user and folder are
                // used every time.
                Func<string, JObject> ftp = password => Server(new Dl.RemoteServer { ServerType = RemoteServerType.FTP, IsActive = true, EndPoint = new IPEndPoint { Address = "127.0.0.1", Port = port }, Folder = "site1", Credentials = new NetworkCredential { UserName = FtpServer.User, Password = Ixvetia.EnergyServer.Framework.AESCrypto.AESEncrypt(password) } });
                // The first configuration uses the wrong password, so uploads fail and the CSV
                // files stay behind.
                Assert.True(logger.Ask(Topics.RemoteFileServerAdd, ftp("wrong")).Result.Success);
                Assert.True(logger.Ask(Topics.DataPublicationAdd, Schedule(new Dl.DataPublicationJob { DataPublication = Dl.DataPublicationType.Measure, DataAggregation = Dl.DataAggregationType.OneFile })).Result.Success);

                // Files that could not be uploaded are expected under Data/DataLogger/Outgoing in
                // the logger's folder.
                string outgoing = Path.Combine(logger.Folder, "Data", "DataLogger", "Outgoing");
                // Two rounds give two separate pending CSV files, one per trigger. Each round
                // publishes one value for point-1 and one for point-2.
                foreach (var values in new[] { new[] { "230.5", "229.8" }, new[] { "231.75", "232.25" } })
                {
                    // Values are logged once the header names the data points (again, once the trigger's upload is over).
                    Assert.NotNull(DataLoggerProcess.WaitForFile(Path.Combine(logger.Folder, "Data", "DataLogger"), "Measure.header", "point-2", TimeSpan.FromSeconds(30)));
                    var a = new ScheduleDataPointValue("point-1", DateTime.UtcNow) { DeviceId = "device-1", Value = values[0] };
                    var b = new ScheduleDataPointValue("point-2", DateTime.UtcNow) { DeviceId = "device-2", Value = values[1] };
                    Assert.True(logger.Ask(Topics.ScheduleDataPublish + "ixvetia-data-logger", new DataPointValuePayload { DataPoints = { a, b } }).Result.Success);
                    // Waiting for the second value of the round in Outgoing shows that the trigger
                    // ran and its upload failed.
                    Assert.NotNull(DataLoggerProcess.WaitForFile(outgoing, "*.csv", values[1], TriggerWait));
                }
                Assert.Contains(logger.Output, line => line.Contains("530 Login incorrect"));

                // Once the password is corrected, the next trigger uploads the pending files.
                Assert.True(logger.Ask(Topics.RemoteFileServerUpdate, ftp("secret")).Result.Success);
                // The test never creates site1/DATA on the FTP root, so that folder only exists if
                // the logger makes it.
                string data = Path.Combine(root.Path, "site1", "DATA");
                string first = DataLoggerProcess.WaitForFile(data, "site-1_gw-1_Measure_*.csv", "229.8", TriggerWait);
                // The second file gets only 5 seconds because it is expected in the same upload as
                // the first.
                string second = DataLoggerProcess.WaitForFile(data, "site-1_gw-1_Measure_*.csv", "232.25", TimeSpan.FromSeconds(5));
                Assert.NotNull(first);
                Assert.NotNull(second);
                // Both rounds stay in separate files rather than being merged.
                Assert.NotEqual(first, second);
                string text = File.ReadAllText(first) + File.ReadAllText(second);
                Assert.Contains("Meter-A", text);
                Assert.Contains("Meter-B", text);
                foreach (var value in new[] { ",230.5,192", ",229.8,192", ",231.75,192", ",232.25,192" }) Assert.Contains(value, text);
            }
        }

        [Fact]
        public void PublishedCsvFilesReachTheFtpFolderOfAServerThatWasDownWhenConfigured()
        {
            // A free port is chosen, but no server is started on it yet, so the first connection
            // attempts fail.
            int port = DCS.DeviceCommunicationProcess.FreePort();
            using (var root = new TempFolder())
            using (var logger = new DataLoggerProcess())
            {
                AddMeterAndVoltage(logger);
                Assert.True(logger.Ask(Topics.LocalServerUpdate, JObject.FromObject(new { name = "gw-1", siteName = "site-1" })).Result.Success);
                Assert.True(logger.Ask(Topics.RemoteFileServerAdd, Server(new Dl.RemoteServer { ServerType = RemoteServerType.FTP, IsActive = true, EndPoint = new IPEndPoint { Address = "127.0.0.1", Port = port }, Folder = "site1", Credentials = new NetworkCredential { UserName = FtpServer.User, Password = Ixvetia.EnergyServer.Framework.AESCrypto.AESEncrypt("secret") } })).Result.Success);
                Assert.True(logger.Ask(Topics.DataPublicationAdd, Schedule(new Dl.DataPublicationJob { DataPublication = Dl.DataPublicationType.Measure, DataAggregation = Dl.DataAggregationType.OneFile })).Result.Success);
                // The first login fails: the server is not up yet.
                Assert.True(DCS.DeviceCommunicationProcess.WaitFor(() => logger.Output.Any(line => line.Contains("Unable to connect to the FTP server")), TimeSpan.FromSeconds(30)));

                // The FTP server starts on the same port only after the failure has been logged,
                // and with the right password.
                using (new FtpServer(port, root.Path, "secret"))
                {
                    Assert.NotNull(DataLoggerProcess.WaitForFile(Path.Combine(logger.Folder, "Data", "DataLogger"), "Measure.header", "point-1", TimeSpan.FromSeconds(30)));
                    var value = new ScheduleDataPointValue("point-1", DateTime.UtcNow) { DeviceId = "device-1", Value = "231.5" };
                    Assert.True(logger.Ask(Topics.ScheduleDataPublish + "ixvetia-data-logger", new DataPointValuePayload { DataPoints = { value } }).Result.Success);

                    // The value still reaches site1/DATA, so the logger retries the server that
                    // was down when it was configured.
                    Assert.NotNull(DataLoggerProcess.WaitForFile(Path.Combine(root.Path, "site1", "DATA"), "site-1_gw-1_Measure_*.csv", "231.5", TriggerWait));
                }
            }
        }

        [Fact]
        public void LogFilesRotatedByTheLogServiceAreUploadedToTheRemoteFileServer()
        {
            int port = DCS.DeviceCommunicationProcess.FreePort();
            using (var root = new TempFolder())
            using (var files = new HttpFileServer(port, root.Path).Start())
            using (var logService = new Logger.LoggerServiceProcess())
            using (var logger = new DataLoggerProcess())
            {
                Directory.CreateDirectory(Path.Combine(files.Root, "energy", "LOG"));
                // TransfertLogFile is what asks for log files to be sent to this server.
                Assert.True(logger.Ask(Topics.RemoteFileServerAdd, Server(new Dl.RemoteServer { ServerType = RemoteServerType.HTTP, IsActive = true, EndPoint = new IPEndPoint { Address = "127.0.0.1", Port = port }, Folder = "energy", TransfertLogFile = true })).Result.Success);
                // The logger logs in to the file server once the saved configuration names it.
                string request;
                // Requests is drained until the logger's GET of the energy folder arrives. Each
                // take waits up to 30 seconds, and a timeout fails with the given message.
                do Assert.True(files.Requests.TryTake(out request, TimeSpan.FromSeconds(30)), "the file server was not configured");
                while (request != "GET /energy");
                // A file announced before the client is in place waits for its upload timer (1 min).
                System.Threading.Thread.Sleep(1000);

                // 1.5 MB of lines each time: the Log service's file rolls at 1 MB.
                foreach (var rotation in new[] { "EventLog.log.1", "EventLog.log.2" })
                {
                    // Each line starts with the rotation's file name, so the uploaded file can be
                    // matched to the batch that filled it. With 15 lines of about 100,000
                    // characters each, one batch is about 1.5 million characters.
                    string line = rotation + " " + new string('x', 100000);
                    logger.Publish(Ixvetia.Framework.Logger.Client.Mqtt.Topics.LogHarvestBatch, new Ixvetia.Framework.Logger.Client.Mqtt.LogLineBatchMessageDto(Enumerable.Range(0, 15)
                        .Select(i => new Ixvetia.Framework.Logger.Client.Mqtt.LogLineMessageDto("test-data-logger", 1000, Ixvetia.Framework.Logger.Client.Log.LogLevel.Info, "Test.Subject", line)).ToArray()));

                    // The uploaded file must be named after the rotation and contain that name
                    // after Message=.
                    Assert.NotNull(DataLoggerProcess.WaitForFile(Path.Combine(files.Root, "energy", "LOG"), rotation, "Message=" + rotation, TimeSpan.FromSeconds(90)));
                }
            }
        }

        [Fact]
        public void ABadQualityValueRaisesAnEventThatIsMailedInTheActivityReport()
        {
            // The logger mails through port 25 or 587 only.
            using (var folder = new TempFolder())
            using (var mails = new SmtpReceiver(587, folder.Path).Start())
            using (var logger = new DataLoggerProcess())
            {
                // The SMTP receiver listens on 587 because of the port rule noted above.
                AddMeterAndVoltage(logger);
                Assert.True(logger.Ask(Topics.LocalServerUpdate, JObject.FromObject(new { name = "gw-1", siteName = "site-1" })).Result.Success);
                Assert.True(logger.Ask(Topics.RemoteSmtpServerAdd, Server(new Dl.RemoteServer { ServerType = RemoteServerType.SMTP, EndPoint = new IPEndPoint { Name = "127.0.0.1", Port = mails.Port }, EmailAddress = "data-logger@site-1.test" })).Result.Success);

                // A quality of 0 with a reason text makes this a bad-quality value for device-1.
                var value = new ScheduleDataPointValue("point-1", DateTime.UtcNow) { DeviceId = "device-1", Value = "0", Quality = 0, Reason = "005 No answer from the device" };
                Assert.True(logger.Ask(Topics.ScheduleDataPublish + "ixvetia-data-logger", new DataPointValuePayload { DataPoints = { value } }).Result.Success);
                // The event shows up in EventInProgress.json in the logger's folder, with device-1
                // as its source.
                Assert.NotNull(DataLoggerProcess.WaitForFile(logger.Folder, "EventInProgress.json", "\"idSource\":\"device-1\"", DataLoggerProcess.Wait));

                // The alarm report is scheduled only after the event exists, so the first report
                // already contains it.
                Assert.True(logger.Ask(Topics.DataPublicationAdd, Schedule(new Dl.AlarmReportJob { Recipients = { "operator@site-1.test" } })).Result.Success);

                string mail;
                // Mails is filled by the receiver. TryTake fails the test if no mail arrives
                // within TriggerWait.
                Assert.True(mails.Mails.TryTake(out mail, TriggerWait), "no report mailed");
                Assert.Contains("operator@site-1.test", mail);
                // The device name and the fixed text fragment are searched for in the decoded
                // body, while the recipient is searched for in the raw mail.
                Assert.Contains("meter-1", DecodedBody(mail));
                Assert.Contains("Date de fin de p", DecodedBody(mail));
            }
        }

        [Fact]
        public void ABackupMailOfTruncatedJsonIsDroppedAndNoLongerHoldsBackTheMailQueuedBehindIt()
        {
            // ReportFolder is a private static field, so it is reached by reflection. It is
            // changed for the whole process, which is why it is restored below.
            var reportFolder = typeof(Ixvetia.EnergyServer.Alarm.AlarmManager).GetField("ReportFolder", BindingFlags.Static | BindingFlags.NonPublic);
            // The current value is kept so that the finally block can put it back even if an
            // assertion fails.
            var given = reportFolder.GetValue(null);
            using (var folder = new TempFolder())
            {
                // TempFolder only builds a path and does not create it, so the directory is made
                // here.
                Directory.CreateDirectory(folder.Path);
                // The backup file's JSON stops in the middle of the Body string, so it cannot be
                // parsed.
                File.WriteAllText(Path.Combine(folder.Path, "EmailContentMessage_20240101000000.json"), "{\"Subject\":\"Activity report\",\"Body\":\"<p>");
                reportFolder.SetValue(null, folder.Path);
                try
                {
                    // The email service type is loaded from the same assembly as AlarmManager and
                    // built through its non-public constructor.
                    var service = Activator.CreateInstance(reportFolder.DeclaringType.Assembly.GetType("Ixvetia.EnergyServer.Alarm.EmailService", true), true);
                    var sendBackup = service.GetType().GetMethod("SendBackup", BindingFlags.Instance | BindingFlags.NonPublic);

                    // The first call meets the truncated file and returns false.
                    Assert.Equal(false, sendBackup.Invoke(service, null));
                    // No backup is left, so the service sends new mail again.
                    Assert.Null(sendBackup.Invoke(service, null));
                }
                finally
                {
                    // Runs whether or not the asserts pass, so later tests see the original report
                    // folder.
                    reportFolder.SetValue(null, given);
                }
            }
        }

        private sealed class TempFolder : IDisposable
        {
            /// <summary>
            /// Each instance gets a unique temp path from a new GUID. The directory itself is not
            /// created here.
            /// </summary>
            public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "data-logger-test-" + Guid.NewGuid().ToString("N"));

            public void Dispose()
            {
                // Deletes recursively and does nothing when the folder was never created.
                if (Directory.Exists(Path)) Directory.Delete(Path, true);
            }
        }

        /// <summary>The mail body, decoded when the client sent it in base64.</summary>
        private static string DecodedBody(string mail)
        {
            // Takes everything after the first blank line. If there is none, IndexOf gives -1, so
            // the substring starts at index 1 and returns almost the whole mail.
            string body = mail.Substring(mail.IndexOf("\n\n", StringComparison.Ordinal) + 2);
            if (!mail.Contains("Content-Transfer-Encoding: base64")) return body;
            // Line feeds are removed before decoding so that a base64 body split over several
            // lines forms one string.
            return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(body.Replace("\n", string.Empty)));
        }
    }
}
