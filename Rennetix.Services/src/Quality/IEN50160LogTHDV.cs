namespace Rennetix.Services.Quality
{
    /// <summary>
    /// EN50160 log of THDV (service type marker)
    /// </summary>
    public interface IEN50160LogTHDV : IEN50160Logs
    {
    }
}
