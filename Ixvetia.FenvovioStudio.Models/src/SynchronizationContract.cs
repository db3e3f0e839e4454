/*
 * Serializable contract that holds lists of synchronization links and triggers. Its copy
 * constructor deep-copies both lists through each item's Copy.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    /// <summary>
    /// Represent the contract between two FenvovioPortal
    /// </summary>
    [DataContract]
    public class SynchronizationContract : BaseModel
    {
        #region Constructor

        public SynchronizationContract()
        {
            Triggers = new List<SynchronizationTrigger>();
            Links = new List<SynchronizationLink>();
        }

        public SynchronizationContract(SynchronizationContract model)
            : base(model)
        {
            // Each item is copied through its own Copy, so editing a copy's links or triggers
            // leaves the model unchanged; null lists throw.
            Links = model.Links.Select(item => item.Copy() as SynchronizationLink).ToList();
            Triggers = model.Triggers.Select(item => item.Copy() as SynchronizationTrigger).ToList();
        }

        #endregion

        #region DataMember

        /// <summary>
        /// The setter is internal, so code outside this assembly can change the list's contents but
        /// cannot replace the list.
        /// </summary>
        [DataMember]
        public List<SynchronizationLink> Links
        {
            get;
            internal set;
        }

        [DataMember]
        public List<SynchronizationTrigger> Triggers
        {
            get;
            internal set;
        }

        #endregion

        #region IModel members

        public override object Copy()
        {
            return new SynchronizationContract(this);
        }

        #endregion

    }
}
