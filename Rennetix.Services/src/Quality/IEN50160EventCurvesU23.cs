namespace Rennetix.Services.Quality
{
    /// <summary>
    /// EN50160 event curves of U23 (service type marker)
    /// </summary>
    public interface IEN50160EventCurvesU23 : IEN50160EventCurves
    {
    }
}
