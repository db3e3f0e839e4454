/*
 * Holds serializable settings for a product install: a license, two database source/catalog pairs,
 * a box name, a list of data-provider descriptors and supplier fluids. The constructor sets up the
 * descriptor list, and the OnDeserialized hook puts back the license and list when the data leaves
 * them out. ToString writes the scalar settings on one line.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class FenvovioInformation
    {
        #region Constructors
        public FenvovioInformation()
        {
            // Starts with an empty list so callers can add descriptors without a null check.
            VariablesDataProvidersDescriptor = new List<ClassDescriptor>();
        }
        #endregion

        #region Properties
        [DataMember]
        public License ProductLicense
        {
            get;
            set;
        }

        [DataMember]
        public String DatabaseSource
        {
            get;
            set;
        }

        [DataMember]
        public String DatabaseCatalog
        {
            get;
            set;
        }

        [DataMember]
        public string DatabasePortalSource
        {
            get;
            set;
        }

        [DataMember]
        public string DatabasePortalCatalog
        {
            get;
            set;
        }

        [DataMember]
        public string BoxName
        {
            get;
            set;
        }

        [DataMember]
        public List<ClassDescriptor> VariablesDataProvidersDescriptor
        {
            get;
            set;
        }

        [DataMember]
        public SuppliersFluids SuppliersFluids
        {
            get;
            set;
        }
        #endregion

        #region Structure and contextual tree methods

        /// <summary>
        /// Data-contract deserialization skips constructors, so members missing from the data would
        /// stay null; this fills in a default License and an empty descriptor list. The two
        /// database pairs, BoxName and SuppliersFluids get no default.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            if (ProductLicense == null)
            {
                ProductLicense = new License();
            }

            if (VariablesDataProvidersDescriptor == null)
            {
                VariablesDataProvidersDescriptor = new List<ClassDescriptor>();
            }
        }
        #endregion

        #region Display methods
        /// <summary>
        /// Pieces are joined with "::"; a null setting prints as an empty string, so an unset
        /// BoxName gives "...::Box Name=". VariablesDataProvidersDescriptor and SuppliersFluids are
        /// not printed.
        /// </summary>
        public override string ToString()
        {
            return string.Format("License={0}::Database Source={1}::Database Catalog={2}::Database Portal Source={3}::Database Portal Catalog={4}::Box Name={5}", ProductLicense, DatabaseSource, DatabaseCatalog, DatabasePortalSource, DatabasePortalCatalog, BoxName);
        }
        #endregion
    }
}
