/*
 * Stored form of one event in EventInProgress.json. It holds the identifying fields copied from
 * the first record and a history of occurrences, each with a start and an optional end. Enum
 * fields are written as their names through StringEnumConverter, and JSON property names are fixed
 * by attributes. Occurrences with no end date mark the event as in progress for the storage
 * actor's read and clean commands.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Ixvetia.EnergyServer.Infrastructure;

namespace Ixvetia.EnergyServer.Alarm
{
    /// <summary>
    /// Représente un événement sur une opération de lecture de l'état d'un device
    /// </summary>
    [DataContract]
    [JsonObject]
    class EventsDefault
    {
        #region Constructors

        /// <summary>
        /// Gives an empty, non-null occurrence list to events built in code and to events read from
        /// JSON that has no occurences field.
        /// </summary>
        public EventsDefault()
        {
            this.Occurences = new List<Occurence>();
        }

        /// <summary>
        /// Timestamp is not copied; the caller adds it as the first occurrence's StartDate. Details
        /// is the same dictionary as the record's.
        /// </summary>
        public EventsDefault(EventRecordMessage currentRecord)
            : this()
        {
            this.Id = currentRecord.Id;
            this.IdSource = currentRecord.IdSource;
            this.Source = currentRecord.Source;
            this.Reason = currentRecord.Reason;
            this.Gravity = currentRecord.Gravity;
            this.IsNew = currentRecord.IsNew;
            this.Details = currentRecord.Details;
        }

        #endregion

        #region Properties

        [DataMember]
        [JsonProperty("id")]
        public string Id { get; set; }

        [DataMember]
        [JsonProperty("idSource")]
        public string IdSource { get; set; }

        [DataMember]
        [JsonProperty("source")]
        [JsonConverter(typeof(StringEnumConverter))]
        public EventSource Source { get; set; }

        [DataMember]
        [JsonProperty("reason")]
        [JsonConverter(typeof(StringEnumConverter))]
        public EventReason Reason { get; set; }

        [DataMember]
        [JsonProperty("gravity")]
        [JsonConverter(typeof(StringEnumConverter))]
        public EventGravity Gravity { get; set; }

        [DataMember]
        [JsonProperty("isNew")]
        public bool IsNew { get; set; }

        [DataMember]
        [JsonProperty("occurences")]
        public List<Occurence> Occurences { get; set; }

        [DataMember]
        [JsonProperty("details")]
        public Dictionary<string, string> Details { get; set; }

        #endregion







        public override string ToString()
        {
            // StartDate comes from the first occurrence and EndDate from the last; with two
            // occurrences, the text shows the first start and the second end.
            return string.Format("IdSource={0}::Source={1}::Reason={2}::Occurences={3}::StartDate={4}::EndDate={5}", this.IdSource, this.Source, this.Reason, this.Occurences.Count, this.Occurences.First().StartDate, this.Occurences.Last().EndDate);
        }
    }


    [DataContract]
    [JsonObject]
    public class Occurence
    {
        public Occurence()
        {
        }
        [DataMember]
        [JsonProperty("startDate")]
        public DateTime StartDate { get; set; }
        [DataMember]
        [JsonProperty("endDate")]
        public DateTime? EndDate { get; set; }
    }
}
