using Ixvetia.RemoteReading.Dto;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Message
{
    /// <summary>
    /// Request to plan a task.
    /// </summary>
	[DataContract]
	public class RequestAddTask : RequestMessage
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RequestAddTask"/> class.
		/// </summary>
		public RequestAddTask()
			: base()
		{
			// Creating an empty TaskDto here lets ToString and handlers dereference Task on a
			// message built with the parameterless constructor.
			Task = new TaskDto();
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="RequestAddTask"/> class.
		/// </summary>
		/// <param name="client">The client.</param>
		public RequestAddTask(ClientDto client)
			: this(client, new TaskDto())
		{
		}

		/// <summary>Initializes a new instance of the <see cref="RequestAddTask"/> class.</summary>
		/// <param name="client">The client.</param>
		/// <param name="task">The task.</param>
		public RequestAddTask(ClientDto client, TaskDto task)
			:
			base(client)
		{
			// The task is stored as given, so a null task passed here stays null. ToString then
			// throws, because it calls Task.ToString() directly.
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
			// Task.ToString() is called explicitly, so a null Task throws NullReferenceException
			// here rather than printing empty brackets.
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
			// Requires a visitor that implements ISchedulerRequestVisitor; otherwise the cast
			// throws.
			return ((ISchedulerRequestVisitor)visitor).VisitRequestAddTask(this, param);
		}
	}
}
