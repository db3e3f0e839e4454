/*
 * Holds one table's entry in the database report: text attributes, four integer fields and nested
 * row details.
 */
using System.Runtime.Serialization;

namespace Ixvetia.Framework.Communities.Diagnostic.Reports.Database
{
    /// <summary>
    /// Serializes only members marked DataMember, so a new property is left out of the contract
    /// unless it carries the attribute too.
    /// </summary>
    [DataContract]
    public class DiagnosticDatabaseReportDatabaseTablesDetails
    {
        [DataMember]
        public string Name
        {
            get;
            set;
        }

        [DataMember]
        public string Engine
        {
            get;
            set;
        }

        [DataMember]
        public string Collation
        {
            get;
            set;
        }

        [DataMember]
        public string Options
        {
            get;
            set;
        }

        [DataMember]
        public string Comment
        {
            get;
            set;
        }

        /// <summary>
        /// Version, Create, Update and Check are plain ints that default to 0 when never set.
        /// </summary>
        [DataMember]
        public int Version
        {
            get;
            set;
        }

        [DataMember]
        public int Create
        {
            get;
            set;
        }

        [DataMember]
        public int Update
        {
            get;
            set;
        }

        [DataMember]
        public int Check
        {
            get;
            set;
        }

        /// <summary>
        /// The initializer makes Rows, and through its own initializer Rows.Length, non-null on a
        /// new entry, so writers can set nested fields without creating objects first.
        /// </summary>
        [DataMember]
        public DiagnosticDatabaseReportDatabaseTablesRowsDetails Rows
        {
            get;
            set;
        } = new DiagnosticDatabaseReportDatabaseTablesRowsDetails();

        /// <summary>
        /// Needed explicitly because code elsewhere may construct entries this way.
        /// </summary>
        public DiagnosticDatabaseReportDatabaseTablesDetails()
        {
            // nothing to do
        }
    }
}
