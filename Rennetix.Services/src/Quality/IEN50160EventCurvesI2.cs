namespace Rennetix.Services.Quality
{
    /// <summary>
    /// EN50160 event curves of I2 (service type marker)
    /// </summary>
    public interface IEN50160EventCurvesI2 : IEN50160EventCurves
    {
    }
}
