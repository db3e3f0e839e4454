/*
 * Holds the one Akka actor system for the server, with the system and actor names shared as
 * constants. The system is created by the private constructor when the singleton field
 * initializes. The only option parsed is the one that turns off the JSON serializer warning.
 */
using Akka.Actor;
using Akka.Configuration;

namespace Ixvetia.EnergyServer.Infrastructure
{
    public class EnergyServerActorSystem
    {
        public const string EnergyServerActorSystemName = "IxvetiaEnergyServerAlarm";
        public const string EnergyDataCollectorActorName = "EnergyDataCollector";
        public const string EventStorageActorName = "EventStorage";
        public const string EventReportActorName = "EventReport";
        public const string EmailServiceActorName = "EmailService";
        public const string CommunicationEventCollectorActorName = "CommunicationEventsCollector";

        /// <summary>
        /// The constructor runs when the type initializes, so the actor system exists before
        /// Instance first returns.
        /// </summary>
        private static EnergyServerActorSystem _instance = new EnergyServerActorSystem();

        public static EnergyServerActorSystem Instance
        {
            get
            {
                return _instance;
            }
        }

        public static string EventCommunicationCollectorPath = string.Format("akka://{0}/user/{1}", EnergyServerActorSystemName, CommunicationEventCollectorActorName);

        private EnergyServerActorSystem()
        {
            // Akka config
            Config config = ConfigurationFactory.ParseString($@"
    akka.suppress-json-serializer-warning = on
");
            ESActorSystem = ActorSystem.Create(EnergyServerActorSystemName, config);
        }

        public ActorSystem ESActorSystem { get; set; }
    }
}
