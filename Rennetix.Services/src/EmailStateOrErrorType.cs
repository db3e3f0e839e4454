/*
 * Lists email sending states and errors. Codes 0 to 8 are explicit, and CAN_T_OUTPUT_MAIL through
 * SMTP_SERVER_DOES_NOT_RESPOND continue implicitly from 9 to 16.
 */
namespace Rennetix.Services
{
    public enum EmailStateOrErrorType : int
    {
        Unknown = 0x0000,
        NotActive = 0x0001,
        Ready = 0x0002,
        Active = 0x0003,
        NoTemplateError = 0x0004,
        ConnectionError = 0x0005,
        MessageError = 0x0006,
        SendError = 0x0007,
        DisconnectionError = 0x0008,
        CAN_T_OUTPUT_MAIL,
        INVALID_DESTINATION_ADDRESS,
        MAIL_SENDING_FAILED,
        PWD_OR_USER_ERROR,
        RECIPIENT_ERROR,
        SENDER_REJECTED,
        SERVER_DNS_INACCESSIBLE,
        SMTP_SERVER_DOES_NOT_RESPOND,
    }
}
