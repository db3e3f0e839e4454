using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Rennetix.ScheduleWCFSidesItf
{
	/// <summary>
	/// Parent Class to SMS, driver Action, UrlAction
	/// </summary>
	[DataContract]
	public abstract class ActionConfig
	{
		/// <summary>
		/// Each instance gets a new GUID as Id unless deserialization or the setter replaces it.
		/// Equals and GetHashCode depend only on Id.
		/// </summary>
		private string m_id = Guid.NewGuid().ToString();
		public bool CanGroupAction { get; set; }
		[DataMember] public string Id { get { return m_id; } set { m_id = value; } }
		[DataMember] public string ClientId { get; set; }
		[DataMember] public virtual string ActionType { get; set; }

		[DataMember] public bool Saveconfig { get; set; }

		public ActionConfig()
		{
			CanGroupAction = true;
		}

		#region Equals/HashCode

		/// <summary>
		/// Two configs are equal when their Id matches, even if their other settings differ.
		/// </summary>
		public override bool Equals(object obj)
		{
			var action = obj as ActionConfig;
			return action != null && Id == action.Id;
		}

		public override int GetHashCode()
		{
			return Id.GetHashCode();
		}

		#endregion Equals/HashCode

		public virtual IEnumerable<ActionConfig> GroupActions(IEnumerable<ActionConfig> actions)
		{
			return actions;
		}

		/// <summary>
		/// this method is to improve if you have several thread in the same time 
		/// to this action or if you've check just before
		/// </summary>
		public virtual bool CanRunParallel(IList<ActionConfig> actionInProgress, IList<ActionConfig> actionToExecute) {
			// True only when nothing is in progress and this instance is the first one queued.
			// Because == is a reference comparison here, an equal-Id copy does not count.
			return !actionInProgress.Any() && actionToExecute.FirstOrDefault() == this;
		}

		public virtual IList<string> GetListOfSubActions()
		{
			var actionString = new List<string>();
			actionString.Add(ToString());
			return actionString;
		}

		public override string ToString()
		{
			return string.Format("{0}::ID={1}::ActionType={2}", GetType().Name, Id, ActionType);
		}

		/// <summary>
		/// The base class copies only ClientId and returns false when given null.
		/// </summary>
		public virtual bool Update(ActionConfig ac)
		{
			var ok = false;
			if (ac != null)
			{
				ClientId = ac.ClientId;
				ok = true;
			}
			return ok;
		}
	}
}
