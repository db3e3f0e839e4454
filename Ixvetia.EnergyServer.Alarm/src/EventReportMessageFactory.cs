/*
 * Builds the HTML activity report mail and the mail settings it is sent with. CreateReportData
 * lists the events once, counts them as in progress or finished, and writes one table per source:
 * device, data quality and remote server. AppendSection produces each table, and every text that
 * comes from the data or from resources goes through Html for encoding. CreateReportConfiguration
 * copies the SMTP server fields and the report job's recipients into an EmailConfigurationMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixvetia.EnergyServer.Framework;
using Ixvetia.EnergyServer.Infrastructure;
using Ixvetia.EnergyServer.Infrastructure.Resource;
using Ixvetia.EnergyServer.Model;

namespace Ixvetia.EnergyServer.Alarm
{
    using Scheduler = Ixvetia.EnergyServer.Model.Scheduler;

    /// <summary>
    /// Builds the activity report mail, one table per kind of source (devices, data quality,
    /// remote server), and the mail settings from the SMTP server and the report job.
    /// </summary>
    internal class EventReportMessageFactory
    {
        internal EmailContentMessage CreateReportData(string siteName, string serverName, EventsCollectionResult result)
        {
            // The events are materialised once because the two counts and the three filtered
            // sections each enumerate them again.
            var events = result.Events.ToList();
            var body = new StringBuilder();
            // The creation time is local time (DateTime.Now), formatted the same way as the dates
            // in the tables.
            body.AppendFormat("<h1>{0}</h1><p>{1}: {2}<br/>{3}: {4}<br/>{5}: {6:yyyy-MM-dd HH:mm:ss}</p>",
                Html(Strings.ActivityReportTitle), Html(Strings.SiteNameTitle), Html(siteName),
                Html(Strings.ServeurNameTitle), Html(serverName), Html(Strings.CreationDateTitle), DateTime.Now);
            // These counts cover every event. An event whose source is not one of the three below
            // is counted here but appears in no table.
            body.AppendFormat("<h2>{0}</h2><p>{1}: {2}<br/>{3}: {4}</p>", Html(Strings.SynthesisTitle),
                Html(Strings.InProgressTitle), events.Count(IsInProgress), Html(Strings.FinishedTitle), events.Count(item => !IsInProgress(item)));
            AppendSection(body, Strings.DeviceCommunicationDefaultTitle, events.Where(item => item.Source == EventSource.Device));
            AppendSection(body, Strings.DataQualityDefaultTitle, events.Where(item => item.Source == EventSource.DataQuality));
            AppendSection(body, Strings.RemoteServerDefaultTitle, events.Where(item => item.Source == EventSource.RemoteServer));

            // The subject is plain text, so it is not HTML-encoded the way the body parts are.
            return new EmailContentMessage
            {
                Subject = string.Format("{0} - {1} - {2}", Strings.ActivityReportTitle, siteName, serverName),
                Body = body.ToString(),
                IsBodyHtml = true
            };
        }

        /// <summary>
        /// With a null smtpServer every field falls back to null, 0 or false, and the password is
        /// whatever AESDecrypt returns for null. reportScheduler itself must not be null. When its
        /// Job is not a JobAlarmReport, the mail gets an empty recipient list.
        /// </summary>
        internal EmailConfigurationMessage CreateReportConfiguration(SMTPServer smtpServer, Scheduler reportScheduler)
        {
            var credential = smtpServer?.Credentials as NetworkCredential;
            return new EmailConfigurationMessage
            {
                SmtpServerAddress = smtpServer?.Host,
                SmtpServerPort = (int)(smtpServer?.Port ?? 0),
                EnableSSL = smtpServer?.SecureCommunication ?? false,
                UserName = credential?.UserName,
                UserPassword = AESCrypto.AESDecrypt(credential?.Password),
                From = smtpServer?.MailSender,
                Recipients = (reportScheduler.Job as JobAlarmReport)?.Recipients ?? new List<string>()
            };
        }

        /// <summary>
        /// An event is in progress when its latest occurrence has no end date. Last() needs at
        /// least one occurrence, so every event passed in must have one.
        /// </summary>
        private static bool IsInProgress(EventsDefault item)
        {
            return !item.Occurences.Last().EndDate.HasValue;
        }

        /// <summary>
        /// Writes a heading and a six-column table: name, reason, first start, last end, number of
        /// occurrences and state. It adds one row per event in the order given.
        /// </summary>
        private static void AppendSection(StringBuilder body, string title, IEnumerable<EventsDefault> events)
        {
            body.AppendFormat("<h2>{0}</h2><table border=\"1\"><tr><th>{1}</th><th>{2}</th><th>{3}</th><th>{4}</th><th>{5}</th><th>{6}</th></tr>",
                Html(title), Html(Strings.SourceNameTitle), Html(Strings.Reason), Html(Strings.StartDateFirstDefautTitle),
                Html(Strings.EndDateLastDefautTitle), Html(Strings.OccurrencesTitle), Html(Strings.StateTitle));
            foreach (var item in events)
            {
                string name;
                string detail;
                // Missing detail keys leave name and detail null. The name then falls back to
                // IdSource, and a null detail is formatted as empty.
                item.Details.TryGetValue(EventRecordMessageFactory.Name, out name);
                item.Details.TryGetValue(EventRecordMessageFactory.Reason, out detail);
                // A reason known under several names is shown with the text of the one that has one.
                var text = Enum.GetNames(typeof(EventReason)).Where(key => Enum.Parse(typeof(EventReason), key).Equals(item.Reason))
                    .Select(key => Strings.ResourceManager.GetString("EventReason_" + key)).FirstOrDefault(value => value != null);
                // The resource text is a format string whose {0} takes the detail. Without a
                // resource, the reason's own text is followed by the detail; for example, reason
                // Communication with detail "timeout" gives "Communication timeout".
                var reason = string.Format(text ?? item.Reason + " {0}", detail);
                var end = item.Occurences.Last().EndDate;
                // When end has no value, the end-date cell is empty and the state shows the
                // in-progress title.
                body.AppendFormat("<tr><td>{0}</td><td>{1}</td><td>{2:yyyy-MM-dd HH:mm:ss}</td><td>{3:yyyy-MM-dd HH:mm:ss}</td><td>{4}</td><td>{5}</td></tr>",
                    Html(name ?? item.IdSource), Html(reason), item.Occurences.First().StartDate, end,
                    item.Occurences.Count, Html(end.HasValue ? Strings.FinishedTitle : Strings.InProgressTitle));
            }
            body.Append("</table>");
        }

        /// <summary>
        /// Encodes the characters that are special in HTML. A null input passes through as null and
        /// prints as empty in the format calls.
        /// </summary>
        private static string Html(string text)
        {
            return System.Net.WebUtility.HtmlEncode(text);
        }
    }
}
