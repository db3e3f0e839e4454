/*
 * Holds the SMTP settings, sender and recipients for report mails. Recipients starts as an empty
 * list rather than null, and ToString joins every setting except UserPassword into one line,
 * recipients separated by commas.
 */
using System.Collections.Generic;

namespace Ixvetia.EnergyServer.Alarm
{
    /// <summary>
    /// The SMTP server, the sender and the recipients the reports are mailed with.
    /// </summary>
    class EmailConfigurationMessage
    {
        public string SmtpServerAddress { get; set; }

        public int SmtpServerPort { get; set; }

        public bool EnableSSL { get; set; }

        public string UserName { get; set; }

        public string UserPassword { get; set; }

        public string From { get; set; }

        public List<string> Recipients { get; set; } = new List<string>();

        public override string ToString()
        {
            return string.Format("Server={0}:{1}::SSL={2}::UserName={3}::From={4}::Recipients={5}", SmtpServerAddress, SmtpServerPort, EnableSSL, UserName, From, string.Join(",", Recipients));
        }
    }
}
