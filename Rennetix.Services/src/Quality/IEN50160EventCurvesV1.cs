namespace Rennetix.Services.Quality
{
    /// <summary>
    /// EN50160 event curves of V1 (service type marker)
    /// </summary>
    public interface IEN50160EventCurvesV1 : IEN50160EventCurves
    {
    }
}
