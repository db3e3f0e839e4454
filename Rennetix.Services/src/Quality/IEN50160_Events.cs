using Rennetix.Services.Service.Cfg;

namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Data service list of events for the service 'EN50160 status'
    /// </summary>
    [AttrIsLeaf]
    public interface IEN50160_Events : IEN50160, IObsolete
    {
        /// <summary>
        /// Events of the EN50160 status
        /// </summary>
        System.Collections.Generic.List<CEN50160_Event> Events { get; }
    }
}
