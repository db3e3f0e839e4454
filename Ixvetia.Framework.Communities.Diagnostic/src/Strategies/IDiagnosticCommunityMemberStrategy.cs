/*
 * Declares the contract a community member implements to answer requests for each of five report
 * kinds, one async method each.
 */
using System.Threading.Tasks;

using Ixvetia.Framework.Communities.Diagnostic.Reports.Database;
using Ixvetia.Framework.Communities.Diagnostic.Reports.Disk;
using Ixvetia.Framework.Communities.Diagnostic.Reports.Identity;
using Ixvetia.Framework.Communities.Diagnostic.Reports.Process;
using Ixvetia.Framework.Communities.Diagnostic.Reports.System;

namespace Ixvetia.Framework.Communities.Diagnostic.Strategies
{
    public interface IDiagnosticCommunityMemberStrategy
    {
        /// <summary>
        /// Each method returns a Task, so implementations may gather data asynchronously; callers
        /// must await the result before reading the report.
        /// </summary>
        Task<DiagnosticIdentityReport> HandleIdentityReportRequest();

        Task<DiagnosticSystemReport> HandleSystemReportRequest();

        Task<DiagnosticProcessReport> HandleProcessReportRequest();

        Task<DiagnosticDatabaseReport> HandleDatabaseReportRequest();

        Task<DiagnosticDiskReport> HandleDiskReportRequest();
    }
}
