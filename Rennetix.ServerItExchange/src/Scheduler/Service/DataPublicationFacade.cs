using System.Collections.Generic;
using Ixvetia.Scheduler.MQTT.Message;
using Rennetix.ServerItExchange.Scheduler.Service.Strategies.Publish;
using Fenvovio.ServerIT.Services.InputFacade;

namespace Rennetix.ServerItExchange.Scheduler.Service
{
    /// <summary>
    /// This class is used to publish data to proper destination.
    /// </summary>
    class DataPublicationFacade
    {
        /// <summary>
        /// Publish data to ServerIT or mqtt broker
        /// </summary>
        /// <param name="records">Records with Reference and Value</param>
        /// <param name="actionConfig">Action config</param>
        public bool Publish(List<DataRecordByRef> records, ActionConfigServiceServerItBase actionConfig)
        {
            var returnValue = true;
            // An address starting with "mqtt" selects the broker; a null or other address goes to
            // the web service.
            if (actionConfig.ServerItAddress != null && actionConfig.ServerItAddress.StartsWith("mqtt"))
            {
                returnValue = PublishToMqttBroker.Instance.Publish(records, actionConfig);
            }
            else
            {
                returnValue = PublishToInputFacade.Instance.Publish(records, actionConfig);
            }

            return returnValue;
        }

        /// <summary>
        /// Publish data to mqtt broker
        /// </summary>
        /// <param name="eventsToPublish">Events to publish</param>
        /// <param name="actionConfig">Action config</param>
        public bool Publish(List<EventPointValue> eventsToPublish, ActionConfigServiceServerItBase actionConfig)
        {
            return PublishToMqttBroker.Instance.Publish(eventsToPublish, actionConfig);
        }
    }
}
