namespace Rennetix.Services.Quality
{
    /// <summary>
    /// EN50160 event curves of In (service type marker)
    /// </summary>
    public interface IEN50160EventCurvesIn : IEN50160EventCurves
    {
    }
}
