namespace Rennetix.Services.Quality
{
    /// <summary>
    /// EN50160 event curves of I1 (service type marker)
    /// </summary>
    public interface IEN50160EventCurvesI1 : IEN50160EventCurves
    {
    }
}
