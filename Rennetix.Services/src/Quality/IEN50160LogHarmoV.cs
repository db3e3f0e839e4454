namespace Rennetix.Services.Quality
{
    /// <summary>
    /// EN50160 log of HarmoV (service type marker)
    /// </summary>
    public interface IEN50160LogHarmoV : IEN50160Logs
    {
    }
}
