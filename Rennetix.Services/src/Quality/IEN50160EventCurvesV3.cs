namespace Rennetix.Services.Quality
{
    /// <summary>
    /// EN50160 event curves of V3 (service type marker)
    /// </summary>
    public interface IEN50160EventCurvesV3 : IEN50160EventCurves
    {
    }
}
