/*
 * Defines the MQTT topic names and the data-contract messages exchanged with the logging service.
 * Topics form a path hierarchy under energy-server/logger: harvest topics carry outgoing lines,
 * announce topics carry incoming level and rotation notices, and an ask topic carries level
 * requests. Each DTO marks the properties to serialize with DataMember.
 */
namespace Ixvetia.Framework.Logger.Client.Mqtt
{
    using Log;
    using System.Runtime.Serialization;

    public static class Topics
    {
        public static readonly string EnergyServerTopic = "energy-server";
        /// <summary>
        /// Static initializers run in declaration order, so each field can build on the ones above;
        /// for example, LogHarvestBatch becomes energy-server/logger/harvest/batch.
        /// </summary>
        public static readonly string EnergyServerLoggerTopic = $"{EnergyServerTopic}/logger";

        public static readonly string LogHarvest = $"{EnergyServerLoggerTopic}/harvest";
        public static readonly string LogHarvestSingle = $"{LogHarvest}/single";
        public static readonly string LogHarvestBatch = $"{LogHarvest}/batch";
        public static readonly string LogAnnounce = $"{EnergyServerLoggerTopic}/announce";
        public static readonly string LogAnnounceRotated = $"{LogAnnounce}/rotate";

        /// <summary>
        /// Resolves to energy-server/logger/announce/level/change; LoggerClient subscribes to this
        /// exact string and matches incoming topics with StartsWith.
        /// </summary>
        public static readonly string LogAnnounceLevel = $"{LogAnnounce}/level/change";
        public static readonly string LogAsk = $"{EnergyServerLoggerTopic}/ask";
        public static readonly string LogAskLevel = $"{LogAsk}/level";
    }

    [DataContract]
    public class LogAnnounceLevelMessageDto
    {
        public LogAnnounceLevelMessageDto(LogLevel level)
        {
            Level = level;
        }

        [DataMember]
        public LogLevel Level { get; set; }
    }

    [DataContract]
    public class LogAnnounceRotationMessageDto
    {
        public LogAnnounceRotationMessageDto(string path)
        {
            Path = path;
        }

        [DataMember]
        public string Path { get; set; }
    }

    [DataContract]
    public class LogAskLevelMessageDto
    {
        public LogAskLevelMessageDto(string sender)
        {
            Sender = sender;
        }

        [DataMember]
        public string Sender { get; set; }
    }

    [DataContract]
    public class LogLineMessageDto
    {
        public LogLineMessageDto(string sender, long timestamp, LogLevel level, string subject, string message)
        {               
            Sender = sender;
            Timestamp = timestamp;
            Level = level;
            Subject = subject;
            Message = message;
        }

        [DataMember]
        public string Sender { get; set; }

        /// <summary>
        /// Milliseconds since 1970-01-01 as computed by LoggerClient, not a DateTime.
        /// </summary>
        [DataMember]
        public long Timestamp { get; set; }

        [DataMember]
        public LogLevel Level { get; set; }

        [DataMember]
        public string Subject { get; set; }

        [DataMember]
        public string Message { get; set; }

        /// <summary>
        /// For example: Sender=Unknown::Timestamp=1500::Level=Warn::Subject=Db::Message=slow, with
        /// the level written by name.
        /// </summary>
        public override string ToString()
        {
            return $"Sender={Sender}::Timestamp={Timestamp}::Level={Level}::Subject={Subject}::Message={Message}";
        }
    }

    [DataContract]
    public class LogLineBatchMessageDto
    {
        /// <summary>
        /// Gives an empty, non-null Batch, so checks on Batch.Length work on a default instance.
        /// </summary>
        public LogLineBatchMessageDto()
        {
            Batch = new LogLineMessageDto[0];
        }

        public LogLineBatchMessageDto(LogLineMessageDto[] batch)
        {
            // Stores the array reference as given; LoggerClient always passes a newly built array.
            Batch = batch;
        }

        [DataMember]
        public LogLineMessageDto[] Batch { get; set; }
    }
}
