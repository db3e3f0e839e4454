/*
 * Alarm details for an FTP problem: an integer of error flags and two booleans for open and send
 * failure.
 */
using System.Runtime.Serialization;

namespace Rennetix.Services
{
    [DataContract]
    public class CSystemFTPSpecificData : CSpecificDataLogBase
    {
        /// <summary>
        /// The three values are stored independently, and nothing ties the booleans to bits in
        /// errorFlags.
        /// </summary>
        public CSystemFTPSpecificData(int errorFlags, bool isFtpOpenFailure, bool isFtpSendFailure)
        {
            this.ErrorFlags = errorFlags;
            this.IsFtpOpenFailure = isFtpOpenFailure;
            this.IsFtpSendFailure = isFtpSendFailure;
        }

        [DataMember]
        public int ErrorFlags { get; set; }

        [DataMember]
        public bool IsFtpOpenFailure { get; set; }

        [DataMember]
        public bool IsFtpSendFailure { get; set; }
    }
}
