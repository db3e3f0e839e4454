/*
 * Holds, as a process-wide singleton, the references to the five alarm actors, which Start creates
 * as top-level actors of the shared EnergyServerActorSystem under fixed names. The actors reach
 * each other through these properties, so each reference stays null until Start assigns it. Start
 * must run only once, because Akka rejects a second top-level actor with a name already in use.
 */
using Akka.Actor;
using Ixvetia.EnergyServer.Infrastructure;

namespace Ixvetia.EnergyServer.Alarm
{
    public class AlarmActorSystem
    {
        private static AlarmActorSystem _instance = new AlarmActorSystem();
        public static AlarmActorSystem Instance
        {
            get { return _instance; }
        }

        private AlarmActorSystem()
        {
        }

        public IActorRef EnergyDataCollectorActor { get; private set; }
        public IActorRef EventStorageActor { get; private set; }
        public IActorRef CommunicationEventCollectorActor { get; private set; }
        public IActorRef EventReportActor { get; private set; }
        public IActorRef EmailServiceActor { get; private set; }

        public void Start()
        {

            EnergyDataCollectorActor = EnergyServerActorSystem.Instance.ESActorSystem.ActorOf(Akka.Actor.Props.Create<EnergyDataCollectorActor>(), "EnergyDataCollector");
            // EventStorage is created and stored before the communication collector, whose
            // PreStart asks it for the issues still in progress.
            EventStorageActor = EnergyServerActorSystem.Instance.ESActorSystem.ActorOf(Akka.Actor.Props.Create<EventStorageActor>(), "EventStorage");
            EventReportActor = EnergyServerActorSystem.Instance.ESActorSystem.ActorOf(Akka.Actor.Props.Create<EventReportActor>(), "EventReport");
            EmailServiceActor = EnergyServerActorSystem.Instance.ESActorSystem.ActorOf(Akka.Actor.Props.Create<EmailServiceActor>(), "EmailService");
            CommunicationEventCollectorActor = EnergyServerActorSystem.Instance.ESActorSystem.ActorOf(Akka.Actor.Props.Create<CommunicationEventCollectorActor>(), "CommunicationEventsCollector");
        }

        public void Stop()
        {

        }

    }
}
