/*
 * Point event whose payload is a list of EnergyData readings, optionally stamped with a start
 * time. ToString gives the start time as a long time string followed by ";item" per reading, so
 * two readings a and b give "time;a;b". ToShortString reports start time, event kind and reading
 * count. Both dereference Payload, so a null list passed to a constructor makes them throw.
 */
using Ixvetia.EnergyServer.CEP.Core;
using System;
using System.Collections.Generic;
using System.Text;

namespace Ixvetia.EnergyServer.Infrastructure.Event
{
    public class EventEnergyDataCollection : PointEvent<List<EnergyData>>
    {
        public EventEnergyDataCollection() : base()
        {
            this.Payload = new List<EnergyData>();
        }
        public EventEnergyDataCollection(List<EnergyData> dataItems) : base()
        {
            this.Payload = dataItems;
        }

        public EventEnergyDataCollection(DateTime startTime, List<EnergyData> payload) : base()
        {
            this.StartTime = startTime;
            this.Payload = payload;
        }

        public override string ToString()
        {
            StringBuilder result = new StringBuilder();
            result.Append(this.StartTime.ToLongTimeString());
            this.Payload.ForEach(item => result.Append($";{item}"));
            return result.ToString();
        }

        public string ToShortString()
        {
            return $"StartTime={this.StartTime}::EventKind={this.EventKind}::Count={this.Payload.Count}";
        }
    }
}
