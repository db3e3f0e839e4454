namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type U23MaxInst (type marker)
    /// </summary>
    public interface IU23MaxInst
    {
    }
}
