/*
 * Default strategy that serves every report type through GenericDiagnosticStrategyHelper. The
 * identity report describes the assembly given at construction under the stored name. The system,
 * process and disk reports come from machine-wide collectors, and the database report is always
 * returned as unavailable.
 */
using System.Threading.Tasks;
using Ixvetia.Framework.Communities.Diagnostic.Reports.Database;
using Ixvetia.Framework.Communities.Diagnostic.Reports.Disk;
using Ixvetia.Framework.Communities.Diagnostic.Reports.Identity;
using Ixvetia.Framework.Communities.Diagnostic.Reports.Process;
using Ixvetia.Framework.Communities.Diagnostic.Reports.System;
using Ixvetia.Framework.Communities.Diagnostic.Strategies.Helpers;

namespace Ixvetia.Framework.Communities.Diagnostic.Strategies
{
    public class DefaultDiagnosticCommunityMemberStrategy : IDiagnosticCommunityMemberStrategy
    {
        private System.Reflection.Assembly _assembly;
        private string                     _name;

        public DefaultDiagnosticCommunityMemberStrategy(System.Reflection.Assembly assembly, string name)
        {
            this._assembly = assembly;
            this._name     = name;
        }

        /// <summary>
        /// Uses the assembly's simple name as the reported name, so an assembly named Foo.Bar is
        /// reported as Foo.Bar.
        /// </summary>
        public DefaultDiagnosticCommunityMemberStrategy(System.Reflection.Assembly assembly) : this(assembly, assembly.GetName().Name)
        {
        }

        public Task<DiagnosticIdentityReport> HandleIdentityReportRequest()
        {
            return GenericDiagnosticStrategyHelper.GetIdentidyReportFromAssembly(_assembly, _name);
        }

        public Task<DiagnosticSystemReport> HandleSystemReportRequest()
        {
            return GenericDiagnosticStrategyHelper.GetDefaultSystemReport();
        }

        public Task<DiagnosticProcessReport> HandleProcessReportRequest()
        {
            return GenericDiagnosticStrategyHelper.GetDefaultProcessReport();
        }

        public Task<DiagnosticDatabaseReport> HandleDatabaseReportRequest()
        {
            // Returns an already completed task holding a report whose Available flag is false; no
            // data is collected.
            return GenericDiagnosticStrategyHelper.GetDefaultUnavailableReport<DiagnosticDatabaseReport>();
        }

        public Task<DiagnosticDiskReport> HandleDiskReportRequest()
        {
            return GenericDiagnosticStrategyHelper.GetDefaultDiskReport();
        }
    }
}
