/*
 * Defines the task-scheduling message pair and the visitor interfaces for it. The request carries
 * a client and a list of tasks, and the result carries only the inherited result record. Each
 * message dispatches itself through Accept to the scheduler visitor.
 */
using Rennetix.RemoteReading.Dto;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Rennetix.RemoteReading.Message
{
	public interface ISchedulerRequestVisitor : IMessageRequestVisitor, IMessageVisitor
	{
		object VisitRequestAddTasks(RequestAddTasks request, object param);
	}

	public interface ISchedulerResultVisitor : IMessageRequestVisitor, IMessageVisitor
	{
		object VisitResultAddTasks(ResultAddTasks request, object param);
	}

	[DataContract]
	public class ResultAddTasks : ResultMessage
	{
		public override object Accept(IMessageVisitor visitor, object param)
		{
			return ((ISchedulerResultVisitor)visitor).VisitResultAddTasks(this, param);
		}
	}

	[DataContract]
	public class RequestAddTasks : RequestMessage
	{
		/// <summary>
		/// Chains to the two-argument constructor with null, then replaces Tasks with an empty
		/// list, so a message built this way starts with no tasks rather than a null list.
		/// </summary>
		public RequestAddTasks(ClientDto client)
			: this(client, null)
		{
			Tasks = new List<TaskDto>();
		}

		public RequestAddTasks(ClientDto client, IList<TaskDto> tasks)
			: base(client)
		{
			Tasks = tasks;
		}

		[DataMember]
		public IList<TaskDto> Tasks { get; set; }

		public override string ToString()
		{
			return string.Format("{0}::Tasks=[{1}]", base.ToString(), Tasks.ToString(Environment.NewLine));
		}

		/// <summary>
		/// The visitor must implement ISchedulerRequestVisitor; any other visitor makes this cast
		/// throw InvalidCastException.
		/// </summary>
		public override object Accept(IMessageVisitor visitor, object param)
		{
			return ((ISchedulerRequestVisitor)visitor).VisitRequestAddTasks(this, param);
		}
	}
}
