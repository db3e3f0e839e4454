namespace Rennetix.Services.Quality
{
    /// <summary>
    /// EN50160 event curves of U31 (service type marker)
    /// </summary>
    public interface IEN50160EventCurvesU31 : IEN50160EventCurves
    {
    }
}
