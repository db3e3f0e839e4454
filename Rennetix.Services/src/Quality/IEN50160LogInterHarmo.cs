namespace Rennetix.Services.Quality
{
    /// <summary>
    /// EN50160 log of InterHarmo (service type marker)
    /// </summary>
    public interface IEN50160LogInterHarmo : IEN50160Logs
    {
    }
}
