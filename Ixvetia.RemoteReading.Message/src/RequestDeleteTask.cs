using Ixvetia.RemoteReading.Dto;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Message
{
   /// <summary>
   /// Request to delete an already planned task.
   /// </summary>
	[DataContract]
	public class RequestDeleteTask : RequestMessage
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RequestDeleteTask"/> class.
		/// </summary>
		public RequestDeleteTask() :
			base()
		{
			// The default instance carries an empty TaskDto, so Task is non-null unless a caller
			// or deserialization sets it to null.
			Task = new TaskDto();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RequestDeleteTask"/> class.
		/// </summary>
		/// <param name="client">The client.</param>
		public RequestDeleteTask(ClientDto client)
			: this(client, new TaskDto())
		{
		}

		/// <summary>Initializes a new instance of the <see cref="RequestDeleteTask"/> class.</summary>
		/// <param name="client">The client.</param>
		/// <param name="task">The task.</param>
		public RequestDeleteTask(ClientDto client, TaskDto task)
			: base(client)
		{
			// A null task is stored unchanged. Since ToString dereferences Task, callers should
			// pass a real TaskDto.
			Task = task;
		}

		/// <summary>
		/// Gets or sets the message's argument Task.
		/// </summary>
		/// <value>The task.</value>
		[DataMember]
		public TaskDto Task { get; set; }

		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns>A <see cref="System.String" /> that represents this instance.</returns>
		public override string ToString()
		{
			// Throws NullReferenceException when Task is null, because the call is made on Task
			// itself and not passed through string.Format.
			return string.Format("{0}::Task=[{1}]", base.ToString(), Task.ToString());
		}
		/// <summary>
		/// Accept the specified visitor.
		/// </summary>
		/// <param name="visitor">The visitor.</param>
		/// <param name="param">The parameter.</param>
		/// <returns>
		/// The generic response object
		/// </returns>
		public override object Accept(IMessageVisitor visitor, object param)
		{
			// Requires a visitor that implements ISchedulerRequestVisitor; any other visitor makes
			// the cast throw InvalidCastException.
			return ((ISchedulerRequestVisitor)visitor).VisitRequestDeleteTask(this, param);
		}
	}
}
