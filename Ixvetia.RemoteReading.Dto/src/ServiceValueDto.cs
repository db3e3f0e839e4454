/*
 * Carries the outcome of reading a service: either a value or an error code with its message, each
 * tagged with the service type.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    [DataContract]
    public class ServiceValueDto : ServiceIdentifierDto
    {
        public ServiceValueDto()
        { }
        /// <summary>
        /// Both constructors set Id to 0. The value form leaves ErrorCode at 0 and ErrorInfo null.
        /// </summary>
        public ServiceValueDto(string type, Rennetix.Services.CValue value)
            :base (0, type)
        {
            Value = value;
        }
        /// <summary>
        /// The error form leaves Value null.
        /// </summary>
        public ServiceValueDto(string type, int errorCode, string errorInfo)
            :base(0, type)
        {
            ErrorCode = errorCode;
            ErrorInfo = errorInfo;
        }

        [DataMember]
        public Rennetix.Services.CValue Value { get; set; }

        [DataMember]
        public int ErrorCode { get; set; }

        [DataMember]
        public string ErrorInfo { get; set; }

        public override string ToString()
        {
            // Prints only Id and Type, as the base does; neither the value nor the error appears.
            return string.Format("Id={0}::Type={1}", Id, Type);
        }
    }
}
