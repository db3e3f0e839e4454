namespace Rennetix.Base
{
	using System.Windows;

	using log4net;
	using Rennetix.Base.Model;
	/// <summary>
	/// A delegate type for hooking up is going to be adding changes.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">An EventArgsAdded that contains the event data.</param>
	public delegate void EventHandlerAdded<T>(object sender, EventArgsAdded<T> e);
}
