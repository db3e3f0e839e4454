/*
 * Groups a list of repository model changes with a tag saying where they came from, as one
 * serializable unit. The deserialization hook makes sure Changes is never null after reading.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
    [DataContract]
    public class RepositoryAtomicModelChanges
    {
        List<RepositoryModelChange> p_Changes;
        SourceOfAtomicChanges p_SourceOfChanges;

        public RepositoryAtomicModelChanges()
        {
            Changes = new List<RepositoryModelChange>();
        }

        /// <summary>
        /// Stores the caller's list itself, not a copy, so later edits to that list show up here;
        /// passing null leaves Changes null.
        /// </summary>
        public RepositoryAtomicModelChanges(List<RepositoryModelChange> changes)
        {
            Changes = changes;
        }

        [DataMember]
        public List<RepositoryModelChange> Changes
        {
            get { return p_Changes; }
            set { p_Changes = value; }
        }

        /// <summary>
        /// Neither constructor sets this, so it holds the enum's default value until it is
        /// assigned.
        /// </summary>
        [DataMember]
        public SourceOfAtomicChanges SourceOfChanges
        {
            get { return p_SourceOfChanges; }
            set { p_SourceOfChanges = value; }
        }

        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            if (Changes == null)
            {
                Changes = new List<RepositoryModelChange>();
            }
        }

    }
}
