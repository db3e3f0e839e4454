/*
 * Data contract reporting a call outcome as a success flag, a result code and a text label. The
 * flag and the code are set independently; nothing here keeps them consistent.
 */
using System.Runtime.Serialization;

namespace Rennetix.RemoteReading.Dto
{
    [DataContract]
    public class ResultDto
    {
        public ResultDto()
        {
            // Until a caller sets them, results read as not implemented with Success false and an
            // empty label.
            Code = ResultCode.ErrorNotImplemented;
            Label = string.Empty;
        }

        [DataMember]
        public bool Success
        {
            get;
            set;
        }

        [DataMember]
        public ResultCode Code
        {
            get;
            set;
        }

        [DataMember]
        public string Label
        {
            get;
            set;
        }

        public override string ToString()
        {
            return string.Format(@"Success={0}::Code={1}::Label={2}",
                Success,
                Code,
                Label
                );
        }
    }
}
