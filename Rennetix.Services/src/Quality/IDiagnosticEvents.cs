using Rennetix.Services.Service.Cfg;

namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Data service liste d'événements diagnostique
    /// </summary>
    [AttrIsLeaf]
    public interface IDiagnosticEvents : IValue
    {
        /// <summary>
        /// Liste des événements
        /// </summary>
        System.Collections.Generic.List<CDiagnosticEvent> Events { get; set; }
    }
}
