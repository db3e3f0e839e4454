namespace Rennetix.Services.Quality
{
    /// <summary>
    /// EN50160 event curves of Vn (service type marker)
    /// </summary>
    public interface IEN50160EventCurvesVn : IEN50160EventCurves
    {
    }
}
