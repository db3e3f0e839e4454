/*
 * Defines a WCF data contract carrying one recorded value addressed by a string reference, with
 * local and UTC timestamps, a quality byte, a destination byte and a reason text. Each member is a
 * plain field behind a DataMember property, so the serializer reads and writes every property and
 * no checks or conversions happen on the way.
 */
using System;
using System.Runtime.Serialization;

namespace Fenvovio.ServerIT.Services.InputFacade
{
    [DataContract(Namespace = "http://fenvovio.com/ServerIT.Services.InputFacade")]
    public class DataRecordByRef
    {
        private string reference;
        [DataMember]
        public string Reference
        {
            get { return reference; }
            set { reference = value; }
        }

        private DateTime localDateTime;
        [DataMember]
        public DateTime LocalDateTime
        {
            get { return localDateTime; }
            set { localDateTime = value; }
        }

        /// <summary>
        /// The UTC time is stored apart from the local time and neither is derived from the other
        /// here, so a sender that fills only one leaves the other at DateTime.MinValue.
        /// </summary>
        private DateTime uTCDateTime;
        [DataMember]
        public DateTime UTCDateTime
        {
            get { return uTCDateTime; }
            set { uTCDateTime = value; }
        }

        private byte quality;
        [DataMember]
        public byte Quality
        {
            get { return quality; }
            set { quality = value; }
        }

        /// <summary>
        /// The value slots are nullable so a record can leave a kind of value empty; a null double
        /// or bool serializes as nil rather than as 0 or false.
        /// </summary>
        private Nullable<double> analogValue;
        [DataMember]
        public Nullable<double> AnalogValue
        {
            get { return analogValue; }
            set { analogValue = value; }
        }

        private Nullable<bool> boolValue;
        [DataMember]
        public Nullable<bool> BoolValue
        {
            get { return boolValue; }
            set { boolValue = value; }
        }

        private string stringValue;
        [DataMember]
        public string StringValue
        {
            get { return stringValue; }
            set { stringValue = value; }
        }

        private byte destination;
        [DataMember]
        public byte Destination
        {
            get { return destination; }
            set { destination = value; }
        }

        private string reason;
        [DataMember]
        public string Reason
        {
            get { return reason; }
            set { reason = value; }
        }
    }
}
