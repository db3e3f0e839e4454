namespace Rennetix.Services.Quality
{
    /// <summary>
    /// EN50160 event curves of I3 (service type marker)
    /// </summary>
    public interface IEN50160EventCurvesI3 : IEN50160EventCurves
    {
    }
}
