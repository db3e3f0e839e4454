namespace Rennetix.Services.Quality
{
    /// <summary>
    /// EN50160 log of UnBalanceU (service type marker)
    /// </summary>
    public interface IEN50160LogUnBalanceU : IEN50160Logs
    {
    }
}
