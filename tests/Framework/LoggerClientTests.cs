/*
 * Checks end to end that log4net lines reach the logger service only at or above the level the
 * service announces. The test plays the service with its own MQTTClient and moves level requests
 * and harvested lines into blocking collections. A private log4net repository sends every level to
 * the appender. Starting the shared LoggerClient singleton makes it ask for a level. After each
 * announced level the test logs one line below that level and one at it, and only the second may
 * arrive. The finally block always stops the singleton and disconnects the service client.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Xml;
using Ixvetia.Framework.Logger.Client;
using Ixvetia.Framework.Logger.Client.Log;
using Ixvetia.Framework.Logger.Client.Mqtt;
using Ixvetia.Framework.MQTT;
using log4net;
using log4net.Config;
using Xunit;

namespace Rennetix.Tests.Framework
{
    /// <summary>A program's log4net lines forwarded by LoggerAppender and LoggerClient to the logger service, over the broker on 127.0.0.1:1883.</summary>
    public class LoggerClientTests
    {
        private const string AppenderConfig =
            "<log4net><appender name='logger-service' type='Ixvetia.Framework.Logger.Client.LoggerAppender, Ixvetia.Framework.Logger.Client' />" +
            "<root><level value='ALL' /><appender-ref ref='logger-service' /></root></log4net>";

        [Fact]
        public void LinesAreForwardedAtTheAnnouncedLevelOnly()
        {
            // A unique sender lets the harvest handler ignore lines that other programs publish on
            // the same broker topic.
            string sender = "test-app-" + Guid.NewGuid().ToString("N");
            // Blocking collections pass messages from the subscription callbacks to the test
            // thread, which waits on them with timed TryTake calls.
            var asks = new BlockingCollection<LogAskLevelMessageDto>();
            var lines = new BlockingCollection<LogLineMessageDto>();

            // The logger service's side.
            var service = new MQTTClient();
            Assert.True(service.Connect("test-logger-service-" + Guid.NewGuid()));
            // Handlers are attached before the broker subscriptions, so no message delivered after
            // subscribing finds no handler.
            service.OnMessage.Where(m => m.Topic == Topics.LogAskLevel).Subscribe(m => asks.Add(m.MessageAs<LogAskLevelMessageDto>()));
            service.OnMessage.Where(m => m.Topic == Topics.LogHarvestBatch).Subscribe(m =>
            {
                // A batch may hold lines from other senders. Only this test's lines are queued,
                // one by one, so each TryTake yields a single line.
                foreach (var line in m.MessageAs<LogLineBatchMessageDto>().Batch.Where(l => l.Sender == sender)) lines.Add(line);
            });
            service.Subscribe(Topics.LogAskLevel, QoSLevel.AtMostOnce);
            service.Subscribe(Topics.LogHarvestBatch, QoSLevel.AtMostOnce);

            // A repository named after the sender keeps this appender configuration out of the
            // default repository and out of other tests.
            var repository = LogManager.CreateRepository("logger-client-" + sender);
            var config = new XmlDocument();
            config.LoadXml(AppenderConfig);
            XmlConfigurator.Configure(repository, config.DocumentElement);
            // This logger name is what the forwarded line carries as its Subject.
            var log = LogManager.GetLogger(repository.Name, "Test.Subject");

            LoggerClient.Instance.Sender = sender;
            LoggerClient.Instance.Start();
            try
            {
                LogAskLevelMessageDto ask;
                // Start must publish a level request before any level is announced. The test waits
                // up to ten seconds for it.
                Assert.True(asks.TryTake(out ask, TimeSpan.FromSeconds(10)), "the client did not ask for the level");
                Assert.Equal(sender, ask.Sender);

                service.Publish(Topics.LogAnnounceLevel, new LogAnnounceLevelMessageDto(LogLevel.Info));
                // The pause lets the client receive Info before logging, so the Debug line is
                // judged against Info.
                Thread.Sleep(2000);
                log.Debug("too verbose");
                log.Info("meter read");

                LogLineMessageDto line;
                // The first line taken must be the Info one, which shows that the Debug line was
                // not forwarded ahead of it.
                Assert.True(lines.TryTake(out line, TimeSpan.FromSeconds(10)), "no line forwarded");
                Assert.Equal(LogLevel.Info, line.Level);
                Assert.Equal("Test.Subject", line.Subject);
                Assert.Equal("meter read", line.Message);

                service.Publish(Topics.LogAnnounceLevel, new LogAnnounceLevelMessageDto(LogLevel.Warn));
                Thread.Sleep(2000);
                log.Info("turned off");
                log.Warn("meter lost");

                Assert.True(lines.TryTake(out line, TimeSpan.FromSeconds(10)), "no line forwarded");
                Assert.Equal("meter lost", line.Message);
                // Six quiet seconds show that the Info line logged under Warn was dropped. The ?.
                // is needed because line is null when nothing arrives, and the message argument is
                // built either way.
                Assert.False(lines.TryTake(out line, TimeSpan.FromSeconds(6)), "a line above the level was forwarded: " + line?.Message);
            }
            finally
            {
                // The singleton is stopped even on failure so that it does not keep publishing
                // into later tests.
                LoggerClient.Instance.Stop();
                service.Disconnect();
            }
        }
    }
}
