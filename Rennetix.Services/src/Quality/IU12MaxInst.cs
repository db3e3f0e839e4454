namespace Rennetix.Services.Quality
{
    /// <summary>
    /// Service type U12MaxInst (type marker)
    /// </summary>
    public interface IU12MaxInst
    {
    }
}
