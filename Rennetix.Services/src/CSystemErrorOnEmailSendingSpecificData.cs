/*
 * Alarm details for an email sending problem: one EmailStateOrErrorType value, set by the
 * constructor and serialized.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSystemErrorOnEmailSendingSpecificData : CSpecificDataLogBase
    {
        public CSystemErrorOnEmailSendingSpecificData(EmailStateOrErrorType emailSendingError)
        {
            this.EmailSendingError = emailSendingError;
        }

        [DataMember]
        public EmailStateOrErrorType EmailSendingError { get; set; }
    }
}
