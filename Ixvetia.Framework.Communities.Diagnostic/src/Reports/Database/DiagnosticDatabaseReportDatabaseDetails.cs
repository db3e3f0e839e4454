/*
 * Describes one database as a name plus an array of table entries, and sizes that array when the
 * object is built.
 */
using System.Runtime.Serialization;

namespace Ixvetia.Framework.Communities.Diagnostic.Reports.Database
{
    [DataContract]
    public class DiagnosticDatabaseReportDatabaseDetails
    {
        public DiagnosticDatabaseReportDatabaseDetails(int tables)
        {
            // Every slot starts null and the caller must fill each one; a count of 0 gives an
            // empty array, and a negative count throws OverflowException.
            Tables = new DiagnosticDatabaseReportDatabaseTablesDetails[tables];
        }

        [DataMember]
        public string Name
        {
            get;
            set;
        }

        [DataMember]
        public DiagnosticDatabaseReportDatabaseTablesDetails[] Tables
        {
            get;
            set;
        }
    }
}
