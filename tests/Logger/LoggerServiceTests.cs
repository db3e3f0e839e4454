/*
 * Runs the log service executable once per test class and drives it over MQTT. Lines published on
 * the harvest topics must end up in the EventLog.log files, level requests and announcements must
 * change and report the level, and a rolled file must be announced. The fixture clears the Logs
 * folder and waits for the service's first level announcement. Each test instance opens its own
 * client, and its handlers feed blocking queues that tests take from with a timeout. Every line
 * carries a per-instance sender, so lines from other tests in the shared file are ignored.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using Ixvetia.Framework.Logger.Client.Log;
using Ixvetia.Framework.Logger.Client.Mqtt;
using Ixvetia.Framework.MQTT;
using Xunit;

namespace Rennetix.Tests.Logger
{
    /// <summary>The log service exe (Ixvetia.EnergyServer.Logger) started beside the tests, fresh Logs folder, until it announces its level.</summary>
    public sealed class LoggerServiceProcess : IDisposable
    {
        /// <summary>
        /// The executable and its Logs folder are found beside the assembly that holds
        /// LoggerApplication.
        /// </summary>
        public readonly string Folder = Path.GetDirectoryName(typeof(Ixvetia.EnergyServer.Logger.LoggerApplication).Assembly.Location);
        private readonly Process _process;

        public LoggerServiceProcess()
        {
            // Leftover logs from a previous run are removed, so Lines sees only this run's output.
            if (Directory.Exists(Path.Combine(Folder, "Logs"))) Directory.Delete(Path.Combine(Folder, "Logs"), true);
            var announced = new ManualResetEventSlim();
            var client = new MQTTClient();
            client.Connect("test-logger-start-" + Guid.NewGuid());
            // The handler and subscription are set up before the process starts, so its first
            // announcement cannot be missed.
            client.OnMessage.Where(m => m.Topic == Topics.LogAnnounceLevel).Subscribe(m => announced.Set());
            client.Subscribe(Topics.LogAnnounceLevel, QoSLevel.AtMostOnce);
            _process = DCS.DeviceCommunicationProcess.StartProgram(Folder, "Ixvetia.EnergyServer.Logger.exe");
            bool ready = announced.Wait(TimeSpan.FromSeconds(30));
            // The client is disconnected before the assert, so a timeout does not leave it
            // connected.
            client.Disconnect();
            Assert.True(ready, "the log service did not announce its level");
        }

        /// <summary>Every line of the log file and its rolled copies.</summary>
        public string[] Lines()
        {
            // The pattern matches the current file and its numbered rolled copies. GetFiles throws
            // if the Logs folder does not exist.
            return Directory.GetFiles(Path.Combine(Folder, "Logs"), "EventLog.log*").SelectMany(ReadLines).ToArray();
        }

        public static string[] ReadLines(string path)
        {
            // Sharing ReadWrite and Delete lets the file be read while the service writes to it or
            // renames it when it rolls. Splitting on '\n' can leave a trailing '\r' and an empty
            // last element, which the Contains checks ignore.
            using (var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)))
            {
                return reader.ReadToEnd().Split('\n');
            }
        }

        public void Dispose()
        {
            if (!_process.HasExited) _process.Kill();
            _process.WaitForExit(5000);
        }
    }

    /// <summary>Jobs of the log service, from another process over the broker on 127.0.0.1:1883.</summary>
    public class LoggerServiceTests : IClassFixture<LoggerServiceProcess>, IDisposable
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        private readonly LoggerServiceProcess _service;
        private readonly MQTTClient _client = new MQTTClient();
        /// <summary>
        /// These queues are filled on the client's message threads and taken on the test thread
        /// with a timeout.
        /// </summary>
        private readonly BlockingCollection<LogLevel> _levels = new BlockingCollection<LogLevel>();
        private readonly BlockingCollection<string> _rotations = new BlockingCollection<string>();
        private readonly string _sender = "test-" + Guid.NewGuid().ToString("N");

        public LoggerServiceTests(LoggerServiceProcess service)
        {
            _service = service;
            Assert.True(_client.Connect("test-logger-" + Guid.NewGuid()));
            // Level answers and announcements come in on the same topic, and both land in _levels.
            _client.OnMessage.Where(m => m.Topic == Topics.LogAnnounceLevel).Subscribe(m => _levels.Add(m.MessageAs<LogAnnounceLevelMessageDto>().Level));
            _client.OnMessage.Where(m => m.Topic == Topics.LogAnnounceRotated).Subscribe(m => _rotations.Add(m.MessageAs<LogAnnounceRotationMessageDto>().Path));
            _client.Subscribe(Topics.LogAnnounceLevel, QoSLevel.AtMostOnce);
            _client.Subscribe(Topics.LogAnnounceRotated, QoSLevel.AtMostOnce);
        }

        public void Dispose()
        {
            _client.Disconnect();
        }

        private LogLineMessageDto Line(LogLevel level, string message)
        {
            // Every line carries this instance's sender, which is what WaitForLine searches for.
            return new LogLineMessageDto(_sender, 1000, level, "Test.Subject", message);
        }

        private string WaitForLine(string message)
        {
            // The files are polled every 200 ms for up to Wait. Null means the line never
            // appeared, and callers assert on that.
            for (var until = DateTime.Now + Wait; DateTime.Now < until; Thread.Sleep(200))
            {
                var line = _service.Lines().FirstOrDefault(l => l.Contains("Sender=" + _sender) && l.Contains("Message=" + message));
                if (line != null) return line;
            }
            return null;
        }

        private LogLevel AskLevel()
        {
            LogLevel level;
            // Stale announcements, such as those from level changes, are drained first, so the
            // next one taken is the answer to this request.
            while (_levels.TryTake(out level)) { }
            _client.Publish(Topics.LogAskLevel, new LogAskLevelMessageDto(_sender));
            Assert.True(_levels.TryTake(out level, Wait), "the level request was not answered");
            return level;
        }

        [Fact]
        public void SingleLinesAndBatchesAreWrittenToTheLogFile()
        {
            _client.Publish(Topics.LogHarvestSingle, Line(LogLevel.Warn, "meter 4 not answering"));
            _client.Publish(Topics.LogHarvestBatch, new LogLineBatchMessageDto(new[] { Line(LogLevel.Info, "csv written"), Line(LogLevel.Error, "upload failed") }));

            string single = WaitForLine("meter 4 not answering");
            Assert.NotNull(single);
            Assert.Contains("WARN", single);
            // The level name and subject appear in the line as "Level=Warn::Subject=Test.Subject".
            Assert.Contains("Level=Warn::Subject=Test.Subject", single);
            Assert.Contains("ERROR", WaitForLine("upload failed"));
            Assert.NotNull(WaitForLine("csv written"));
        }

        [Fact]
        public void ALevelRequestIsAnsweredWithTheCurrentLevel()
        {
            // This expects Info, which holds only because every test that changes the level
            // restores it in finally.
            Assert.Equal(LogLevel.Info, AskLevel());
        }

        [Fact]
        public void AnAnnouncedLevelChangeIsKeptAndLinesBelowItAreNoLongerWritten()
        {
            try
            {
                // What the Logger Manager's AnnounceLogLevel publishes for its "Warn" button.
                _client.Publish(Topics.LogAnnounceLevel, new LogAnnounceLevelMessageDto(LogLevel.Warn));
                // The Info line is published before the Warn line on the same client. Once the
                // Warn line is in the file, the Info line would have been written too if the level
                // still allowed it.
                _client.Publish(Topics.LogHarvestSingle, Line(LogLevel.Info, "now too verbose"));
                _client.Publish(Topics.LogHarvestSingle, Line(LogLevel.Warn, "still written"));

                Assert.NotNull(WaitForLine("still written"));
                Assert.Null(_service.Lines().FirstOrDefault(l => l.Contains("Sender=" + _sender) && l.Contains("now too verbose")));
                Assert.Equal(LogLevel.Warn, AskLevel());
            }
            finally
            {
                _client.Publish(Topics.LogAnnounceLevel, new LogAnnounceLevelMessageDto(LogLevel.Info));
                // Asking afterwards waits until the service has answered, so the restored level is
                // in effect before the next test.
                AskLevel();
            }
        }

        [Fact]
        public void TheServiceAnswerHeardBackDoesNotUndoAChangeMadeMeanwhile()
        {
            try
            {
                // Clients asking while the manager changes the level: the answers (Info) come back
                // to the service after the change (Error).
                for (int i = 0; i < 20; i++) _client.Publish(Topics.LogAskLevel, new LogAskLevelMessageDto(_sender));
                // Twenty requests go out before the change. The service's own Info answers come
                // back to it after it has switched to Error.
                _client.Publish(Topics.LogAnnounceLevel, new LogAnnounceLevelMessageDto(LogLevel.Error));
                // The pause gives those late answers time to reach the service before the level is
                // checked.
                Thread.Sleep(1000);

                Assert.Equal(LogLevel.Error, AskLevel());
            }
            finally
            {
                _client.Publish(Topics.LogAnnounceLevel, new LogAnnounceLevelMessageDto(LogLevel.Info));
                AskLevel();
            }
        }

        [Fact]
        public void ARotationOfTheLogFileIsAnnounced()
        {
            // 1.2 MB of lines: the file rolls at 1 MB.
            string filler = new string('x', 100000);
            // Twelve lines of 100,000 characters make about 1.2 MB.
            _client.Publish(Topics.LogHarvestBatch, new LogLineBatchMessageDto(Enumerable.Range(0, 12).Select(i => Line(LogLevel.Info, filler)).ToArray()));

            string path;
            Assert.True(_rotations.TryTake(out path, Wait), "no rotation announced");
            // The announced path is relative to the service folder.
            string rolled = Path.Combine(_service.Folder, path);
            // A rolled copy ends in a numeric suffix after EventLog.log.
            Assert.Matches(@"EventLog\.log\.\d+$", rolled);
            Assert.Contains(LoggerServiceProcess.ReadLines(rolled), l => l.Contains("Sender=" + _sender));
        }
    }
}
