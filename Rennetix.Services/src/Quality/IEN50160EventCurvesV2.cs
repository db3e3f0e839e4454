namespace Rennetix.Services.Quality
{
    /// <summary>
    /// EN50160 event curves of V2 (service type marker)
    /// </summary>
    public interface IEN50160EventCurvesV2 : IEN50160EventCurves
    {
    }
}
