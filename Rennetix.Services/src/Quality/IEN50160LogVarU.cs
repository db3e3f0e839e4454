namespace Rennetix.Services.Quality
{
    /// <summary>
    /// EN50160 log of VarU (service type marker)
    /// </summary>
    public interface IEN50160LogVarU : IEN50160Logs
    {
    }
}
