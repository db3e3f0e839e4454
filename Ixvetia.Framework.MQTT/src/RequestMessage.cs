using System;
using System.Runtime.Serialization;

namespace Ixvetia.Framework.MQTT
{
    /// <summary>
    /// Request message definition
    /// </summary>
    [DataContract]
    public class RequestMessageMQTT
    {
        /// <summary>
        /// Returns the requesting module Identifier
        /// </summary>
        [DataMember]
        public String Key { get; set; }

        /// <summary>
        /// Returns the requesting module name  
        /// </summary>
        [DataMember]
        public String Sender { get; set; }

        /// <summary>
        /// Returns the Request payload
        /// </summary>
        [DataMember]
        public Object Payload { get; set; }

        public override String ToString()
        {
            // Payload is formatted through its own ToString, and Key is left out.
            return String.Format("Sender={0}::Payload={1}", Sender, Payload);
        }
    }

    [DataContract]
    public class ResponseDto
    {
        /// <summary>
        /// An error code always means failure: this chains to ResponseDto(false) before setting
        /// ErrorCode.
        /// </summary>
        public ResponseDto(String errorCode) : this(false) => ErrorCode = errorCode;

        public ResponseDto(Boolean succes) => Success = succes;

        /// <summary>
        /// The parameterless form reports success.
        /// </summary>
        public ResponseDto() => Success = true;

        [DataMember]
        public Boolean Success { get; set; }

        [DataMember]
        public String ErrorCode { get; set; }

        [DataMember]
        public String Label { get; set; }

        public override string ToString()
        {
            // Label and ErrorCode are shown only on failure.
            return Success ? $"Success={Success}" : $"Success={Success}::ErrorCode={ErrorCode}::Label={Label}";
        }
    }


    /// <summary>
    /// Response message definition
    /// </summary>
    [DataContract]
    public class ResponseMessageMQTT
    {
        public ResponseMessageMQTT()
        {
            // Result starts as a success, so a response built without touching it reports
            // Success=true.
            Result = new ResponseDto();
        }

        public ResponseMessageMQTT(String sender) : this() => Sender = sender;

        /// <summary>
        /// This chains through both constructors, so Result is initialised here too.
        /// </summary>
        public ResponseMessageMQTT(String sender, String key) : this(sender) => Key = key;

        /// <summary>
        /// Returns the requesting module Identifier
        /// </summary>
        [DataMember]
        public String Key { get; set; }

        /// <summary>
        /// Returns the requesting module name  
        /// </summary>
        [DataMember]
        public String Sender { get; set; }

        /// <summary>
        /// Returns the response result
        /// </summary>
        [DataMember]
        public ResponseDto Result { get; set; }

        /// <summary>
        /// Returns the response payload
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public Object Payload { get; set; }

        public override String ToString()
        {
            // Result appears through ResponseDto.ToString, and Key is not included.
            return String.Format("Sender={0}::Payload={1}::Result={2}", Sender, Payload, Result);
        }
    }
}
