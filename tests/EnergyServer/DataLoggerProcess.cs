/*
 * Starts the data logger console exe as a child process in a new temporary folder. It copies in
 * the mapping files and the repository configuration, replacing the configuration with a
 * serialized model if one is given. It then waits for the exe's start line before connecting an
 * MQTT client. Tests talk to the exe through this client: Ask makes a request and waits for its
 * reply, Publish sends, and AnswerAsRas answers requests on the RAS topics. WaitForSaved and
 * WaitForFile poll the disk for results, and Dispose disconnects, kills the process and deletes
 * the folder.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Runtime.Serialization;
using System.Threading;
using Ixvetia.EnergyServer.Model;
using Ixvetia.Framework.MQTT;
using Xunit;

namespace Rennetix.Tests.EnergyServer
{
    /// <summary>
    /// The data logger exe (Ixvetia.EnergyServer.ConsoleApplication) started in a fresh working
    /// folder (its mapping tables and an empty or given configuration), until its start is
    /// complete; requests reach it over the broker on 127.0.0.1:1883 as the energy server's other
    /// parts send them.
    /// </summary>
    public sealed class DataLoggerProcess : IDisposable
    {
        /// <summary>
        /// The time limit Ask allows for a reply.
        /// </summary>
        public static readonly TimeSpan Wait = TimeSpan.FromSeconds(15);
        /// <summary>
        /// The exe's assembly is referenced by the tests, so its folder holds both the exe and the
        /// files copied below.
        /// </summary>
        private static readonly string Bin = Path.GetDirectoryName(typeof(Ixvetia.EnergyServer.ConsoleApplication.Program).Assembly.Location);
        private readonly Process _process;
        private readonly MQTTClient _client = new MQTTClient();

        public DataLoggerProcess(DataLoggerRepositoryModel configuration = null)
        {
            Folder = Path.Combine(Path.GetTempPath(), "data-logger-" + Guid.NewGuid().ToString("N"));
            // Relative paths keep their subfolders; the folder is created first because File.Copy
            // does not create it.
            foreach (var file in new[] { "VariableMapper.json", "service-name-mapping.json", "device-mapping.json", "Mapping/service-mapping.json", "Data/Repository/Configuration.xml" })
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Folder, file)));
                File.Copy(Path.Combine(Bin, file), Path.Combine(Folder, file));
            }
            // A given model replaces the copied Configuration.xml, which File.Create truncates.
            if (configuration != null)
            {
                using (var stream = File.Create(ConfigurationFile))
                    new DataContractSerializer(typeof(DataLoggerRepositoryModel)).WriteObject(stream, configuration);
            }

            var started = new ManualResetEventSlim();
            // The exe path is quoted so a folder with spaces stays one argument.
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "Ixvetia.EnergyServer.ConsoleApplication.exe") + "\"")
            {
                WorkingDirectory = Folder,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            // Makes mono resolve file paths without regard to case or separator style.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            _process = Process.Start(start);
            // Both handlers are attached before BeginOutputReadLine, which starts the events, so
            // no line is missed.
            _process.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.Contains("Start the data logger completed.")) started.Set(); };
            _process.OutputDataReceived += (s, e) => { if (e.Data != null) Output.Enqueue(e.Data); };
            _process.BeginOutputReadLine();
            // The start can take up to 60 seconds before the test fails.
            Assert.True(started.Wait(TimeSpan.FromSeconds(60)), "the data logger did not start");
            // A fresh client id keeps clients from different tests apart on the broker.
            Assert.True(_client.Connect("test-energy-server-" + Guid.NewGuid().ToString("N")));
        }

        public string Folder { get; }

        /// <summary>
        /// The same path the copied or serialized configuration was written to.
        /// </summary>
        public string ConfigurationFile => Path.Combine(Folder, "Data", "Repository", "Configuration.xml");

        /// <summary>The lines the exe wrote to its console.</summary>
        public ConcurrentQueue<string> Output { get; } = new ConcurrentQueue<string>();

        /// <summary>Requests seen by the RAS side once <see cref="AnswerAsRas"/> runs.</summary>
        public BlockingCollection<PublishEventArgs> RasRequests { get; } = new BlockingCollection<PublishEventArgs>();

        /// <summary>Sends a request on topic/&lt;id&gt; and returns the reply from topic/reply/&lt;id&gt;.</summary>
        public ResponseMessageMQTT Ask(string topic, object payload)
        {
            string request = Topic.AddCorrelationId(topic);
            string reply = Topic.InsertReply(request);
            // ToTask subscribes at once, so the reply listener is in place before the request goes
            // out; after 15 seconds Timeout faults the task, and Result below throws.
            var answer = _client.OnMessage.Where(m => m.Topic == reply).Take(1).Select(m => m.MessageAs<ResponseMessageMQTT>()).Timeout(Wait).ToTask();
            // Subscribing on the form Topic builds from the plain topic lets the reply reach this
            // client.
            _client.Subscribe(Topic.AddRetryAndSingleLevel(topic), QoSLevel.AtMostOnce);
            // A fresh Key identifies the request; Sender is this client.
            _client.Publish(request, new RequestMessageMQTT { Key = Guid.NewGuid().ToString(), Sender = _client.ClientId, Payload = payload });
            return answer.Result;
        }

        /// <summary>Publishes as another part of the energy server would.</summary>
        public void Publish(string topic, object message)
        {
            _client.Publish(topic, message);
        }

        /// <summary>Stands for the RAS: every ras/schedule/data/&lt;action&gt; request is kept and answered.</summary>
        public void AnswerAsRas(bool success)
        {
            // Skips replies and publish topics, so this handler does not answer its own replies;
            // each call adds another subscription.
            _client.OnMessage.Where(m => m.Topic.StartsWith("ras/schedule/data/") && !m.Topic.Contains("/reply/") && !m.Topic.Contains("/publish/")).Subscribe(m =>
            {
                RasRequests.Add(m);
                var asked = m.MessageAs<RequestMessageMQTT>();
                // The reply goes to the request's reply topic and carries the request's Key, with
                // the given success flag.
                _client.Publish(Topic.InsertReply(m.Topic), new ResponseMessageMQTT("ixvetia.ras", asked.Key) { Result = new ResponseDto(success) });
            });
            // Two single-level wildcards match ras/schedule/data/ followed by two more levels.
            _client.Subscribe("ras/schedule/data/+/+", QoSLevel.AtMostOnce);
        }

        /// <summary>Waits until the saved configuration meets the condition, and returns it.</summary>
        public DataLoggerRepositoryModel WaitForSaved(Func<DataLoggerRepositoryModel, bool> condition)
        {
            // Changes are saved once ten seconds have passed without another.
            for (var until = DateTime.Now + TimeSpan.FromSeconds(30); DateTime.Now < until; Thread.Sleep(500))
            {
                // Reading may meet a file the exe is still writing; those errors are swallowed and
                // the read is tried again after 500 ms, for up to 30 seconds.
                try
                {
                    // Sharing ReadWrite and Delete lets the exe keep writing or replacing the file
                    // while it is read.
                    using (var stream = new FileStream(ConfigurationFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                    {
                        var saved = (DataLoggerRepositoryModel)new DataContractSerializer(typeof(DataLoggerRepositoryModel)).ReadObject(stream);
                        if (condition(saved)) return saved;
                    }
                }
                catch (Exception e) when (e is IOException || e is SerializationException || e is System.Xml.XmlException)
                {
                }
            }
            // Null means no saved configuration met the condition within 30 seconds.
            return null;
        }

        /// <summary>Waits until a file below the folder holds the text, and returns its path.</summary>
        public static string WaitForFile(string folder, string pattern, string text, TimeSpan wait)
        {
            for (var until = DateTime.Now + wait; DateTime.Now < until; Thread.Sleep(500))
            {
                // A folder not yet created counts as not found, and the wait goes on.
                if (!Directory.Exists(folder)) continue;
                foreach (var file in Directory.GetFiles(folder, pattern, SearchOption.AllDirectories))
                {
                    try
                    {
                        // A file held open by its writer throws IOException and is read again on
                        // the next round.
                        if (File.ReadAllText(file).Contains(text)) return file;
                    }
                    catch (IOException)
                    {
                    }
                }
            }
            // Null means no file held the text before the wait ran out.
            return null;
        }

        public void Dispose()
        {
            // Disconnects first, so the client stops getting messages from a process that is about
            // to be killed.
            _client.Disconnect();
            // Kills the exe only if it has not already exited; the wait below gives it up to 5
            // seconds to end.
            if (!_process.HasExited) _process.Kill();
            _process.WaitForExit(5000);
            try
            {
                // Files still held open may block the delete; that IOException is swallowed.
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
