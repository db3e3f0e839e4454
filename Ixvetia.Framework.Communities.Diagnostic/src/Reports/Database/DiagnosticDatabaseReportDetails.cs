/*
 * Wraps the database description so the report nests as Report.Database.Tables.
 */
using System.Runtime.Serialization;

namespace Ixvetia.Framework.Communities.Diagnostic.Reports.Database
{
    [DataContract]
    public class DiagnosticDatabaseReportDetails
    {
        public DiagnosticDatabaseReportDetails(int tables)
        {
            // Forwards the table count unchanged; it is not checked here.
            Database = new DiagnosticDatabaseReportDatabaseDetails(tables);
        }

        [DataMember]
        public DiagnosticDatabaseReportDatabaseDetails Database
        {
            get;
            set;
        }
    }
}
