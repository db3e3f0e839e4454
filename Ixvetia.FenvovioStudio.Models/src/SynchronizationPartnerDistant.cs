/*
 * Distant kind of synchronization partner that adds an optional oldest-data timestamp and a list
 * of contracts, which its copy constructor deep-copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class SynchronizationPartnerDistant : SynchronizationPartner
    {
        #region Constructor

        /// <summary>
        /// The base constructor has already set PartnerType to None, and this overrides it with
        /// Distant.
        /// </summary>
        public SynchronizationPartnerDistant()
        {
            OldestData = null;
            Contracts = new List<SynchronizationContract>();
            PartnerType = SynchronizationPartnerType.Distant;
        }

        /// <summary>
        /// The base copy constructor copies PartnerType, so a copy stays Distant; each contract is
        /// copied through its own Copy, and a null list throws.
        /// </summary>
        public SynchronizationPartnerDistant(SynchronizationPartnerDistant model)
            : base(model)
        {
            OldestData = model.OldestData;
            Contracts = model.Contracts.Select(item => item.Copy() as SynchronizationContract).ToList();
        }

        #endregion

        #region DataMember

        [DataMember]
        public DateTime? OldestData { get; set; }

        [DataMember]
        public List<SynchronizationContract> Contracts { get; internal set; }

        #endregion

        #region IModel members

        public override object Copy()
        {
            return new SynchronizationPartnerDistant(this);
        }

        #endregion
    }
}
