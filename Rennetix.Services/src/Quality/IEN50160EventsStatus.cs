
namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Data service for the status of EN50160 events.
    /// </summary>
    [AttrIsLeaf]
    public interface IEN50160EventsStatus : IValue
    {
        /// <summary>
        /// Gets the EN50160 events status.
        /// </summary>
        System.Collections.Generic.List<IEN50160EventStatus> EN50160EventsStatus { get; }
    }
}
