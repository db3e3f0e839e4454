namespace Rennetix.Base
{
	/// <summary>
	/// For a view you can provide a mode to use this view based on a concept of page management
	/// Page management
	///		P = Page master of this page manages this it self a right (RW)
	///		0 = A Page using data provided by P see the View mode in details
	///		0 = A Page using data provided by P see the View mode in details
	///		....
	/// The master page manages in read/write (RW)
	/// A view could have its own mode like a little report page
	/// </summary>
	public enum UIMode
	{
		/// <summary>
		/// Plain usage with no mode.
		/// </summary>
		None, // generic usage without any mode but 
		/// <summary>
		/// Read-only page that shows data supplied by a master page.
		/// </summary>
		View, // usually page in read only
		/// <summary>
		/// Read/write page: either the master page or part of one.
		/// </summary>
		Edit // usually page in read/write can be P or has element of a P
	}
}
