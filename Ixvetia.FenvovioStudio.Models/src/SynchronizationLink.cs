/*
 * Serializable link that connects a source node to a destination node by their id strings.
 */
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    /// <summary>
    /// Represent the link wich allow synchronisation in a partner contract
    /// </summary>
    [DataContract]
    public class SynchronizationLink : BaseModel
    {
        #region Constructor
        public SynchronizationLink()
        {

        }

        /// <summary>
        /// The two ids are strings, so copying their values is enough for an independent copy.
        /// </summary>
        public SynchronizationLink(SynchronizationLink model)
            : base(model)
        {
           SourceNodeId = model.SourceNodeId;
           DestinationNodeId = model.DestinationNodeId;
        }

        #endregion

        #region DataMember

        [DataMember]
        public string SourceNodeId { get; set; }

        [DataMember]
        public string DestinationNodeId { get; set; }

        #endregion

        #region IModel members
        public override object Copy()
        {
            return new SynchronizationLink(this);
        }
        #endregion

    }
}
