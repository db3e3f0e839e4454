/*
 * Defines the top-level database report, a data contract derived from DiagnosticBaseReport whose
 * single serialized member holds the database details.
 */
using System.Runtime.Serialization;

namespace Ixvetia.Framework.Communities.Diagnostic.Reports.Database
{
    [DataContract]
    public class DiagnosticDatabaseReport : DiagnosticBaseReport
    {
        /// <summary>
        /// Chains with zero tables, so Report, Database and an empty Tables array all exist without
        /// a table count.
        /// </summary>
        public DiagnosticDatabaseReport(): this(0)
        {
            // nothing to do
        }

        public DiagnosticDatabaseReport(int tables)
        {
            // The count passes down through the details to size Database.Tables.
            Report = new DiagnosticDatabaseReportDetails(tables);
        }

        [DataMember]
        public DiagnosticDatabaseReportDetails Report
        {
            get;
            set;
        }
    }
}
