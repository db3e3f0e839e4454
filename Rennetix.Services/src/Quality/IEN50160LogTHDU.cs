namespace Rennetix.Services.Quality
{
    /// <summary>
    /// EN50160 log of THDU (service type marker)
    /// </summary>
    public interface IEN50160LogTHDU : IEN50160Logs
    {
    }
}
