/*
 * Answers diagnostic questions sent to the "diagnostic" community. The question payload names a
 * report type, and the matching method of the injected strategy builds that report asynchronously.
 * ReplyReport then sends the finished report back to the question's sender within the same
 * session. Operator messages that are not questions are ignored. Failures raised while parsing or
 * dispatching a question go to NotifyCommunityException, and so do faults of a report task once
 * that task fails.
 */
using System;
using System.Threading.Tasks;
using Ixvetia.Framework.Communities.Diagnostic.Reports;
using Ixvetia.Framework.Communities.Diagnostic.Strategies;
using Ixvetia.Framework.Communities.Mqtt;
using Ixvetia.Framework.Extension;

namespace Ixvetia.Framework.Communities.Diagnostic
{
    public class DiagnosticCommunityMember : CommunityMember, IDiagnosticCommunityMember
    {
        private static readonly string DIAGNOSTIC_COMMUNITY_NAME = "diagnostic";
        /// <summary>
        /// Supplies every report; it is set once by the constructor and consulted on each question.
        /// </summary>
        private IDiagnosticCommunityMemberStrategy _strategy;

        public DiagnosticCommunityMember(IDiagnosticCommunityMemberStrategy strategy) : base(DIAGNOSTIC_COMMUNITY_NAME)
        {
            this._strategy = strategy;
        }

        protected override void HandleOperatorMessage(CommunityActorsMessageDto message)
        {
            // It does nothing
        }

        protected override void HandleOperatorQuestion(CommunityActorsMessageDto question, string session)
        {
            try
            {
                // What kind of diagnostic report is it request ?
                DiagnosticReportType request = question.Payload.ToString().ToEnum<DiagnosticReportType>();

                // There is no default branch, so a report type not listed here gets no reply at
                // all.
                switch (request)
                {
                    case DiagnosticReportType.Identity:
                        this.ReplyReport(this._strategy.HandleIdentityReportRequest(), session, question.Sender);
                        break;

                    case DiagnosticReportType.System:
                        this.ReplyReport(this._strategy.HandleSystemReportRequest(), session, question.Sender);
                        break;

                    case DiagnosticReportType.Process:
                        this.ReplyReport(this._strategy.HandleProcessReportRequest(), session, question.Sender);
                        break;

                    case DiagnosticReportType.Database:
                        this.ReplyReport(this._strategy.HandleDatabaseReportRequest(), session, question.Sender);
                        break;

                    case DiagnosticReportType.Disk:
                        this.ReplyReport(this._strategy.HandleDiskReportRequest(), session, question.Sender);
                        break;
                }
            }
            catch (Exception ex)
            {
                // This covers only synchronous failures; faults inside a report task surface later
                // through the faulted continuation in ReplyReport.
                this.NotifyCommunityException(ex);
            }
        }

        /// <summary>
        /// Returns at once and replies later from a continuation. Exactly one of the two
        /// continuations runs: the first when the task completes successfully, the second when it
        /// faults. A cancelled task triggers neither, so it neither replies nor notifies.
        /// </summary>
        private void ReplyReport<T>(Task<T> provider, string session, string to) where T : IDiagnosticBaseReport
        {
            provider.ContinueWith(task =>
            {
                // Reply the report to the requester
                this.ReplyToActors(task.Result, session, to.AsArray());
            }, TaskContinuationOptions.OnlyOnRanToCompletion);

            provider.ContinueWith(task =>
            {
                // An error occured !
                this.NotifyCommunityException(provider.Exception);
            }, TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
