/*
 * Groups a table's row information: a format string, a count and a nested length block created
 * eagerly.
 */
using System.Runtime.Serialization;

namespace Ixvetia.Framework.Communities.Diagnostic.Reports.Database
{
    [DataContract]
    public class DiagnosticDatabaseReportDatabaseTablesRowsDetails
    {
        [DataMember]
        public string Format
        {
            get;
            set;
        }

        /// <summary>
        /// Count is an int, so it holds at most 2,147,483,647 rows.
        /// </summary>
        [DataMember]
        public int Count
        {
            get;
            set;
        }

        /// <summary>
        /// Starts as a new length block, so Rows.Length.Avg can be assigned directly on a fresh
        /// object.
        /// </summary>
        [DataMember]
        public DiagnosticDatabaseReportDatabaseTablesRowsLengthDetails Length
        {
            get;
            set;
        } = new DiagnosticDatabaseReportDatabaseTablesRowsLengthDetails();

        public DiagnosticDatabaseReportDatabaseTablesRowsDetails()
        {
            // nothing to do
        }
    }
}
