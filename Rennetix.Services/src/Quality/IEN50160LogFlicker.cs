namespace Rennetix.Services.Quality
{
    /// <summary>
    /// EN50160 log of Flicker (service type marker)
    /// </summary>
    public interface IEN50160LogFlicker : IEN50160Logs
    {
    }
}
