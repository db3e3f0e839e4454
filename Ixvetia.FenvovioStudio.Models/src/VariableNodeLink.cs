/*
 * A link from a variable to a parent node, with the parent's type, a root id and Terminal and
 * Update flags. Two links count as equal when their ParentId and RootId match, whatever their
 * other fields. GetHashCode mixes the same two fields, so equal links always hash alike.
 */
using System.Runtime.Serialization;

namespace Ixvetia.FenvovioStudio.Models
{
	[DataContract]
	public class VariableNodeLink
	{

		#region Constructor
		public VariableNodeLink()
		{
		}

		/// <summary>
		/// Throws NullReferenceException when model is null.
		/// </summary>
		public VariableNodeLink(VariableNodeLink model) 
		{
			ParentId = model.ParentId;
			ParentType = model.ParentType;
			RootId = model.RootId;
			Terminal = model.Terminal;
			Update = model.Update;
		}

		#endregion

		#region Public properties
		[DataMember]
		public string ParentId { get; set; }

		[DataMember]
		public string ParentType { get; set; }

		[DataMember]
		public string RootId { get; set; }

		[DataMember]
		public bool Terminal { get; set; }

		[DataMember]
		public bool Update { get; set; }
		#endregion

		#region Public Methods
		public object Copy()
		{
			return new VariableNodeLink(this);
		}
		#endregion
        /// <summary>
        /// Compares ParentId and RootId with ordinal string equality; two nulls count as a match.
        /// Links that differ only in ParentType, Terminal or Update are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var linkedObj = obj as VariableNodeLink;
            var ret = false;
            if (linkedObj != null)
            {
               if( (ParentId == linkedObj.ParentId) &&
                   (RootId == linkedObj.RootId) ) {

                       ret = true;    
                    
                }
            }
            return ret;
        }

        /// <summary>
        /// Built from the two mutable fields that Equals compares; changing either field while the
        /// link is in a hash set or dictionary key means the link can no longer be found. When both
        /// are null the result is 13; with only ParentId set, it is 91 plus ParentId's hash.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 13;
            if (ParentId != null)
            {
                hash = (hash * 7) + ParentId.GetHashCode();
            }
            if (RootId != null)
            {
                hash = (hash * 7) + RootId.GetHashCode();
            }
            return hash;
        }
    }
}
