namespace Rennetix.Services.Quality
{
    /// <summary>
    /// EN50160 log of Freq (service type marker)
    /// </summary>
    public interface IEN50160LogFreq : IEN50160Logs
    {
    }
}
