/*
 * Reports an operation's outcome as a success flag, a ResultCode and a text label.
 */
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Dto
{
    [DataContract]
    public class ResultDto
    {
        public ResultDto()
        {
            // A result built with no arguments reads as not implemented, with Success false and an
            // empty label, until the caller sets its fields.
            this.Code = ResultCode.ErrorNotImplemented;
            this.Label = string.Empty;
        }

        public ResultDto(bool success)
            : this()
        {
            this.Success = success;
            // Only true changes the code. False keeps ErrorNotImplemented from the chained
            // constructor, so new ResultDto(false) prints
            // Success=False::Code=ErrorNotImplemented::Label=.
            this.Code = success ? ResultCode.Success : this.Code;
        }

        [DataMember]
        public bool Success { get; set; }
        [DataMember]
        public ResultCode Code { get; set; }
        [DataMember]
        public string Label { get; set; }

        public override string ToString()
        {
            return string.Format("Success={0}::Code={1}::Label={2}", this.Success, this.Code, this.Label);
        }
    }

    public enum ResultCode
    {
        None,
        Success,
        ErrorUnknown,
        ErrorInvalidArgument,
        ErrorNotImplemented,
        ErrorBadRight,
        ErrorWcfCommunication
    }
}
