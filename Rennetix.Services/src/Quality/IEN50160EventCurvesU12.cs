namespace Rennetix.Services.Quality
{
    /// <summary>
    /// EN50160 event curves of U12 (service type marker)
    /// </summary>
    public interface IEN50160EventCurvesU12 : IEN50160EventCurves
    {
    }
}
