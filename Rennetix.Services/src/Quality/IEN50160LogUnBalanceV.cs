namespace Rennetix.Services.Quality
{
    /// <summary>
    /// EN50160 log of UnBalanceV (service type marker)
    /// </summary>
    public interface IEN50160LogUnBalanceV : IEN50160Logs
    {
    }
}
