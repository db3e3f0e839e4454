/*
 * Holds four integer length figures for a table's rows; each defaults to 0 until set.
 */
using System.Runtime.Serialization;

namespace Ixvetia.Framework.Communities.Diagnostic.Reports.Database
{
    [DataContract]
    public class DiagnosticDatabaseReportDatabaseTablesRowsLengthDetails
    {
        /// <summary>
        /// All four are int rather than long, so any value above 2,147,483,647 cannot be stored
        /// here.
        /// </summary>
        [DataMember]
        public int Avg
        {
            get;
            set;
        }

        [DataMember]
        public int Total
        {
            get;
            set;
        }

        [DataMember]
        public int Max
        {
            get;
            set;
        }

        [DataMember]
        public int Index
        {
            get;
            set;
        }

        public DiagnosticDatabaseReportDatabaseTablesRowsLengthDetails()
        {
            // nothing to do
        }
    }
}
