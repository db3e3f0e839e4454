namespace Rennetix.Services.Quality
{
    /// <summary>
    /// EN50160 log of VarV (service type marker)
    /// </summary>
    public interface IEN50160LogVarV : IEN50160Logs
    {
    }
}
