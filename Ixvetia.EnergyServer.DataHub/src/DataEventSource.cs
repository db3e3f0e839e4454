/*
 * Relays energy-data collections from the MQTT service manager's event stream into one shared
 * subject, which serves as this event source's Source. Start subscribes to that stream. Each
 * incoming collection has its items matched to a variable and a device from the logger repository.
 * Items without a variable are dropped, and a collection is published only if something remains.
 * Stop, which Dispose also calls, ends the subscription and then disposes and clears the subject.
 */
using System;
using System.Linq;
using Ixvetia.DataLogger.ServiceMQTT;
using Ixvetia.EnergyServer.CEP.Core;
using Ixvetia.EnergyServer.Infrastructure.Event;
using Ixvetia.EnergyServer.Infrastructure.Repository;
using System.Reactive.Subjects;
using log4net;

namespace Ixvetia.EnergyServer.DataHub
{
    public class DataEventSource : EventSource<EventEnergyDataCollection>, IDisposable
    {
        /// <summary>
        /// Created during type initialization; the private constructor means this is the only
        /// instance.
        /// </summary>
        private static DataEventSource _singleton = new DataEventSource();
        private static ILog _logger = LogManager.GetLogger(typeof(DataEventSource));
        
        private IDisposable _disposableEvents;

        private Subject<EventEnergyDataCollection> _source = new Subject<EventEnergyDataCollection>();

        private DataEventSource()
        {
            Source = _source;
        }

        public static DataEventSource Instance => _singleton;

        public void Start()
        {
            // The handle is kept so Stop can cancel the subscription.
            _disposableEvents=ServiceManagerMQTT.Instance.Events.Subscribe(OnRASEvent);
        }

        public void Stop()
        {
            // The null checks and resets let Stop run repeatedly; later calls do nothing.
            if(_disposableEvents!= null)
            {
                _disposableEvents.Dispose();
                _disposableEvents = null;
            }
            if (_source!=null)
            {
                // Done after the subscription is cancelled, so incoming events stop before the
                // subject goes away.
                _source.Dispose();
                _source = null;
            }
        }

        private void OnRASEvent(EventEnergyDataCollection sourceCollection)
        {
            _logger.DebugFormat("Receive event from RAS::{0}",sourceCollection.ToShortString());

            foreach (EnergyData data in sourceCollection.Payload)
            {
                if (DataLoggerRepository.Instance.Variables != null)
                {
                    if (DataLoggerRepository.Instance.Variables.TryGetValue(data.Key, out Model.Variable variable))
                    {
                        // Items are enriched in place; an item whose device is missing still keeps
                        // its Variable and is therefore published with no Device.
                        data.Variable = variable;

                        if (DataLoggerRepository.Instance.Devices.TryGetValue(data.Variable.ValueProvider.IdDevice, out Model.Device device))
                        {
                            data.Device = device;
                        }
                        else
                        {
                            _logger.ErrorFormat("Receive event from RAS::Unable to find the device::Key={0}", data.Variable.ValueProvider.IdDevice);
                        }
                    }
                    else
                    {
                        _logger.ErrorFormat("Receive event from RAS::Unable to find the variable::Key={0}", data.Key);
                    }
                }
                else
                {
                    // Logged once per item, because the check sits inside the loop.
                    _logger.Error("Receive event from RAS::The list of variable is null");
                }
            }

            // For example, with three items where one key is unknown, two items are published.
            sourceCollection.Payload = sourceCollection.Payload.Where(item => item.Variable!=null).ToList();
            if (sourceCollection.Payload.Any())
            {
                _source.OnNext(sourceCollection);
            }
            else
            {
                _logger.Error("Receive event from RAS::The list of data to send is empty");
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only the disposing path does any work.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Stop();
            }
        }
    }
}
