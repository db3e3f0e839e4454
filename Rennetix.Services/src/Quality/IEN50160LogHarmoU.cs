namespace Rennetix.Services.Quality
{
    /// <summary>
    /// EN50160 log of HarmoU (service type marker)
    /// </summary>
    public interface IEN50160LogHarmoU : IEN50160Logs
    {
    }
}
