using System.Collections.Generic;

namespace Rennetix.Services.Quality
{
    #region IDiagnosticEvents
    /// <summary>
    /// List of recorded events
    /// </summary>
    [AttrIsLeaf]
    public interface IDiagnosticEvents : IValue
    {
        /// <summary>
        /// Settable list of diagnostic events.
        /// </summary>
        List<CDiagnosticEvent> Events { get; set; }
    }
    #endregion

    #region IEN50160EventsStatus
    /// <summary>
    /// List of recorded events
    /// </summary>
    [AttrIsLeaf]
    public interface IEN50160EventsStatus : IValue
    {
        /// <summary>
        /// Read-only status of each EN50160 event.
        /// </summary>
        List<IEN50160EventStatus> EN50160EventsStatus { get; }
    }
    #endregion

    #region IEN50160_Events
    /// <summary>
    /// Not used for SCM 5.0.8; Replaced by Common.Events	
    /// </summary>
    [AttrIsLeaf]
    public interface IEN50160_Events : IEN50160, IValue, IObsolete            //! PC50C0,2: Not used for SCM 5.0.8; Remplaced by Common.Events	
    {
        List<CEN50160_Event> Events { get; }
    }
    #endregion
}
