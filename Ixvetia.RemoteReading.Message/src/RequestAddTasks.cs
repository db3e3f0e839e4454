using Ixvetia.RemoteReading.Dto;
using Ixvetia.Common.Misc.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Ixvetia.RemoteReading.Message
{
   /// <summary>
   /// Request to plan a serie of tasks.
   /// </summary>
	[DataContract]
	public class RequestAddTasks : RequestMessage
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RequestAddTasks"/> class.
		/// </summary>
		public RequestAddTasks()
			: base()
		{
		}


		/// <summary>Initializes a new instance of the <see cref="RequestAddTasks"/> class.</summary>
		/// <param name="client">The client.</param>
		public RequestAddTasks(ClientDto client)
			: this(client, null)
		{
			// The chained constructor runs first and assigns null, so this body then replaces it
			// with an empty list. Moving this assignment before the chain is impossible, and
			// removing it leaves Tasks null.
			Tasks = new List<TaskDto>();
		}

		/// <summary>Initializes a new instance of the <see cref="RequestAddTasks" /> class.</summary>
		/// <param name="client">The client.</param>
		/// <param name="tasks">The tasks.</param>
		public RequestAddTasks(ClientDto client, IList<TaskDto> tasks)
			:
			base(client)
		{
			// The list reference is kept as passed, so later changes by the caller show through
			// this message. A null list stays null.
			Tasks = tasks;
		}

		/// <summary>
		/// Gets or sets the message's argument Tasks.
		/// </summary>
		/// <value>The tasks.</value>
		[DataMember]
		public IList<TaskDto> Tasks { get; set; }

		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns>A <see cref="System.String" /> that represents this instance.</returns>
		public override string ToString()
		{
		    // Requires Tasks to be non-null, because ToList throws on null, which is the state
		    // left by the parameterless constructor. The copy is cast to the non-generic IList to
		    // select the joining extension, with one task per line.
		    return string.Format("{0}::Tasks=[{1}]", base.ToString(), ((IList) Tasks.ToList()).ToString(Environment.NewLine));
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
			return ((ISchedulerRequestVisitor)visitor).VisitRequestAddTasks(this, param);
		}
	}
}
